/*
 * Adds chat messages by cloning the mine or other item template for each one, parenting the clone
 * under the table, linking it to the scroll view for dragging, and requesting a table reposition.
 * When the table finishes repositioning, the scroll view is reset to the bottom so the newest
 * message shows.
 */
using UnityEngine;

public class LFChatPanel : MonoBehaviour
{
    public GameObject myChatItemObj;
	public GameObject otherChatItemObj;
	
	public UIScrollViewExtend scrollView;
    public UITable table;

    void Start ()
    {
		GameObject.Instantiate(myChatItemObj);
		GameObject.Instantiate(otherChatItemObj);

        table.onReposition = OnTableReposition;
    }
	
	public void Chat(bool isMine, string message)
	{
		var obj = GameObject.Instantiate(isMine ? myChatItemObj : otherChatItemObj) as GameObject;
        var chatItem = obj.GetComponent<LFChatItem>();
		chatItem.Set(message);
		// Passing false keeps the template's local layout under the table instead of its world
		// position.
		chatItem.transform.SetParent(table.transform, false);
        chatItem.GetComponent<UIDragScrollView>().scrollView = scrollView;
        table.repositionNow = true;
	}
	
	void OnTableReposition()
	{
		scrollView.ResetPositionToBottom();
	}
}
