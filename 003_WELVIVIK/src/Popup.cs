/// <summary>
/// Kinds, buttons and callbacks of the popups LFPopupManager opens.
/// </summary>
public class Popup
{
	public enum Type_Popup
	{
		Warning,
		Confirm,
		Popup_Error,
		Typed_Costume,
		Typed_Icon_Change,
		Typed_Input_Nickname,
		Typed_User_Info
	}

	public enum Type_Select
	{
		OK_Popup,
		Yes_No
	}

	public delegate void OnClickOk(params object[] args);

	public delegate void OnClickNo(params object[] args);
}
