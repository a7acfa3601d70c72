/*
 * Shows a timed emotion icon over one lobby character. Init picks the sprite from the owner's race
 * code and the icon type, then restarts the display. Each frame while visible, Update advances a
 * timer and re-projects the owner's position into the UI camera's space. After three seconds it
 * hides the icon. Show and Hide always reset the timer and the visible flag together.
 */
using UnityEngine;

public class LFLobbyEIcon : MonoBehaviour
{
	public enum ICONTYPE
	{
		NONE,
		TYPE1,
		TYPE2,
		TYPE3,
		TYPE4,
	}
	private const float iconPosDeltaY = 3.5f;
	private const float iconDuration = 3.0f;

	protected LFPlayer mOwner;
	protected ICONTYPE iconType;

	protected bool isVisibled;

	public UISprite iconSprite;

	protected float curTime;

	public void Init(LFPlayer owner, ICONTYPE type = ICONTYPE.NONE)
	{
		mOwner = owner;
		iconType = type;
		// Hiding before showing zeroes the timer, so a repeated Init restarts the full three
		// seconds even if the icon was still on screen.
		Hide();
		// Builds the name from the race code and the two-digit type number, e.g. race code "ab"
		// with TYPE2 gives "emoji_ab_02".
		iconSprite.spriteName = string.Format("emoji_{0}_{1:00}", mOwner.raceData.racecode, (int)iconType);
		Show();
	}

	private void Update()
	{
		if(!gameObject.activeSelf || !isVisibled)
			return;

		curTime += Time.deltaTime;
		if(curTime > iconDuration)
		{
			Hide();
			return;
		}

		UpdatePosition();
	}

	private void UpdatePosition()
	{
		float dist = GetIconDist();

		if (null == mOwner)
			return;

		var pos = mOwner.transform.position;

		// The point is pushed along world forward by the race-specific distance, projected to the
		// screen by the main camera, then mapped back into the UI camera's world space.
		pos = Camera.main.WorldToScreenPoint(pos + (Vector3.forward * dist));

		Vector3 worldPos = UICamera.mainCamera.ScreenToWorldPoint(pos);
		// Depth is zeroed so the icon stays on the UI plane whatever depth the screen conversion
		// returned.
		worldPos.z = 0;

        transform.position = worldPos;
	}

	protected void Show()
	{
		UpdatePosition();

        isVisibled = true;
		curTime = 0.0f;
		this.gameObject.SetActiveSafe(true);

	}

	protected void Hide()
	{
		this.gameObject.SetActiveSafe(false);

		isVisibled = false;
		curTime = 0.0f;
	}

	/// <summary>
	/// 캐릭터의 CharacterHP 위치 가져오기
	/// </summary>
	private float GetIconDist()
	{
		if (mOwner == null)
			return 0;

		// Base height plus a per-race offset, e.g. "lk" gives 3.5 + 0.4 = 3.9; any race not listed
		// keeps 3.5.
		float value = iconPosDeltaY;
		
		var owner = mOwner;
		if (owner != null)
		{
			if (owner.raceName == "lk")
				value += 0.4f;
			else if (owner.raceName == "lu")
				value += -0.3f;
			else if (owner.raceName == "kg")
				value += 0.1f;
			else if (owner.raceName == "my")
				value += 0;
			else if (owner.raceName == "gi")
				value += -0.2f;
			else if (owner.raceName == "pp")
				value += -0.4f;
			else if (owner.raceName == "pl")
				value += 0.1f;
			else if (owner.raceName == "cg")
				value += 0.1f;
		}

		return value;
	}
}
