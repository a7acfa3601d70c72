/*
 * Plays a five-second fade, then calls the delegate given to Init.
 */
using UnityEngine;

public class LFResultInGameFade : MonoBehaviour {
	public Animator fadeAnimator;

	public delegate void OnResultEndDelegate();
	protected OnResultEndDelegate resultEndDelegate;

	public void Init(OnResultEndDelegate enddelegate = null)
	{
		gameObject.SetActive(false);
		resultEndDelegate = enddelegate;
	}

	// 연출 시작
	public void StartAnimation()
	{
		// 이미 연출중이라면 패스
		if (gameObject.activeSelf)
		{
			return;
		}

		// The object is not deactivated when the fade ends, so further calls do nothing until Init
		// hides it again.
		gameObject.SetActive(true);
		fadeAnimator.SetBool("on", true);
		Invoke("EndAnimation", 5f);
	}


	 
	// 종료후 넘어가는 코드
	private void EndAnimation()
	{
		if (resultEndDelegate != null)
		{
			resultEndDelegate();
		}
	}
}
