/*
 * Dialogue panel for one tutorial step that types out a chain of dialog lines, driven by the next
 * and skip buttons, and reports the step as done when it closes. Init lowers the background music
 * and loads the first line by the step's name. Each Next click either finishes the typing,
 * advances along nextdialog, or closes the panel through Done.
 */
using UnityEngine;

public class LFTutorialScriptPanel : MonoBehaviour {

	public UIButton skipBtn, nextBtn;
	public UILabel tutorialDescription, charName;
	public TypewriterEffect typewriterEffect;
	public GameObject nextSprite;
	LFTutorialManager.TutorialStep tutorialStep;
	LFDBuitutorialdialog dialogData;
	public AudioSource writeEffectSound;
	
	// 모든 글 표시했는지
	bool isIng = false;


	void Awake() {
		skipBtn.onClick.Add(new EventDelegate(OnClickSkipBtn));
		nextBtn.onClick.Add(new EventDelegate(OnClickNextBtn));

		typewriterEffect.onFinished.Add(new EventDelegate(OnFinishTypewrite));
	}

	public void Init(LFTutorialManager.TutorialStep step) {

		LFBGM.ReduceBGMVolume(0.7f, 0.5f);

		tutorialStep = step;
		Debug.Log(step.ToString());
		dialogData = LFMasterData.Instance.GetUiTutorialDataByPoint(tutorialStep.ToString());
		Play();

		
	}

	void Play()
	{
		if (dialogData == null) {
			Debug.LogError("dialogData is null : " + tutorialStep.ToString());
			return;
		}
		
		// desription
		string desStr = LFMasterData.GetString(dialogData.StringKey);
		tutorialDescription.text = desStr;
		typewriterEffect.ResetToBeginning();
		nextSprite.SetActive(false);
		writeEffectSound.Play();

		// char name
		charName.text = LFMasterData.GetString(dialogData.charname);

		// sound
		if (dialogData.SoundKey.Length > 1) {
			// Played only when the sound key is longer than one character.
			LFSoundManager.Instance.PlayDialogSoundFile(dialogData.SoundKey, false);
		}

		// start write
		isIng = true;
	}

	void OnClickSkipBtn()
	{
		Done();
	}

	void OnClickNextBtn()
	{
		if (dialogData == null)
		{
			return;
		}

		//대사가 없음..
		if (LFMasterData.GetString(dialogData.StringKey).Length<2)
		{
			// A line whose text is under two characters closes the panel at once.
			Done();
			writeEffectSound.Stop();
			return;
		}

		// 연출중
		if (isIng) {
			// While typing, a click only completes the text; isIng is cleared in
			// OnFinishTypewrite.
			typewriterEffect.Finish();
            writeEffectSound.Stop();
            return;
		}

		// 끝
		if (string.IsNullOrEmpty(dialogData.nextdialog))
		{
			Done();
			return;
		}
		// 다음 대사
		else
		{
			dialogData = LFMasterData.Instance.uiTutorialDialogData[dialogData.nextdialog];
			Play();
		}
	}

	// 끝 
	void Done()
	{
		// Restores the music, marks the step in LFTutorialManager, which may open the next step's
		// UI, and destroys this panel.
		LFBGM.RecoverBGMVolume(0.5f);

        writeEffectSound.Stop();
        LFTutorialManager.Instance.DoneStep(tutorialStep);
		Destroy(gameObject);
	}
	
	void OnFinishTypewrite()
	{
		isIng = false;

		if (!string.IsNullOrEmpty(dialogData.nextdialog))
		{
			nextSprite.SetActive(true);
		}
		writeEffectSound.Stop();
    }
}
