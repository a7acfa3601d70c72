/// <summary>
/// Builds the common popup (LFCommonPopup) step by step. Once shown, each later setting is applied
/// to the open popup at once.
/// </summary>
public class LFUIController
{
	/// <summary>
	/// Holds only the latest builder; each CreateCommonPopup replaces it.
	/// </summary>
	private static LFUIController commonPopup = null;

	private bool shown = false;
	private string title = string.Empty;
	private string description = string.Empty;
	private LFCommonPopup.TYPE buttonType = LFCommonPopup.TYPE.OK;
	private System.Action okButtonAction = null;

	public static LFUIController CreateCommonPopup(bool show)
	{
		commonPopup = new LFUIController();
		if (show)
			ShowCommonPopup();
		return commonPopup;
	}

	/// <summary>
	/// Needs CreateCommonPopup first, since it works on the stored builder.
	/// </summary>
	public static void ShowCommonPopup()
	{
		commonPopup.shown = true;
		commonPopup.Apply();
	}

	public LFUIController SetTitle(string title)
	{
		this.title = title;
		return this;
	}

	public LFUIController SetDescription(string description)
	{
		this.description = description;
		Apply();
		return this;
	}

	public LFUIController SetButtonType(LFCommonPopup.TYPE buttonType)
	{
		this.buttonType = buttonType;
		Apply();
		return this;
	}

	public LFUIController SetOKButtonAction(System.Action action)
	{
		okButtonAction = action;
		Apply();
		return this;
	}

	/// <summary>
	/// Before the popup is shown, settings are only stored; after that, each change calls
	/// MessageBox again with the current values.
	/// </summary>
	private void Apply()
	{
		if (shown)
			LFCommonPopup.MessageBox(description, buttonType, OnPopupResult);
	}

	private void OnPopupResult(LFCommonPopup.RESULT result)
	{
		// Only OK runs the action; every other result does nothing.
		if (result == LFCommonPopup.RESULT.OK && okButtonAction != null)
			okButtonAction();
	}
}
