/// <summary>
/// Scroll view that can also be moved to the end of its content, as the chat list does after
/// each new message.
/// </summary>
public class UIScrollViewExtend : UIScrollView
{
	public void ResetPositionToBottom()
	{
		SetDragAmount(0f, 1f, false);
	}
}
