/*
 * Runs story-mode dialogue. Each master-data record is shown in the left or right speaker slot
 * with a portrait, a name and typewriter text, and records chain through their nextdialog key.
 * ShowDialogue sets curDialog and the slot. The text is complete once OnFinishedWriter runs or a
 * click finishes it, which sets writerEnd, and Update then counts down three seconds and advances.
 * ProcessNextDialog clears curDialog, so the countdown stops and clicks are ignored until
 * NextDialogShowCo shows the next record. When there is no next record, the panel closes after a
 * short tween.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LFDialoguePanel : MonoBehaviour {

	/// <summary>
	/// Seconds a fully written line stays on screen before Update advances on its own.
	/// </summary>
	private const float AUTO_SKIP_TIME = 3.0f;
	/// <summary>
	/// Seconds allowed for the close tween before the next line or deactivation follows.
	/// </summary>
	private const float HIDE_ANI_TIME = 0.2f;


	public GameObject rightSpeakerRoot;
	public GameObject leftSpeakerRoot;
	public GameObject skipBtnObject;

	public UITexture rightSpeakerImg;
	public UITexture leftSpeakerImg;

	public GameObject rightSpeakerNameObj;
	public GameObject leftSpeakerNameObj;
	public UISprite rightSpeakerNameBG;
	public UISprite leftSpeakerNameBG;

	public UILabel rightSpeakerName;
	public UILabel leftSpeakerName;

	public UISprite rightSpeakerBoard;
	public UISprite leftSpeakerBoard;
	public UILabel rightTextLabel;
	public UILabel leftTextLabel;

	public TypewriterEffect rightTextwiteEffect;
	public TypewriterEffect leftTextwiteEffect;

	public GameObject dimSprite;

	public GameObject rightNextObject;
	public GameObject leftNextObject;

	public UILabel rightSkipTimeLabel;
	public UILabel leftSkipTimeLabel;


	public AudioSource writeEffectSound;
	
	/// <summary>
	/// Set on every ShowDialogue and cleared in OnDisable, so it is true only while dialogue has
	/// been shown since the panel was last enabled.
	/// </summary>
	public bool startDialogueDirect = false;

	/// <summary>
	/// The record on screen; null means no line is waiting for input or a countdown.
	/// </summary>
	private LFDBstorymodedialog curDialog;

	/// <summary>
	/// True when the current line uses the right slot; NextDialogShowCo also uses it to choose
	/// which slot to close.
	/// </summary>
	private bool rightDialogMode;
	/// <summary>
	/// Set once the typewriter has finished or been forced to finish; the countdown waits for it.
	/// </summary>
	private bool writerEnd;

	private float autoSkipRemaintime;

	/// <summary>
	/// Holds whether the current record has skip_possible "on"; when it is off, the line advances
	/// on a timer instead of waiting for the reader.
	/// </summary>
	private bool skipPossible;

	public void Init() {
		this.gameObject.SetActive(false);
	}

	void OnDisable()
	{
		startDialogueDirect = false;
	}

	void Update()
	{
		if( curDialog != null )
		{
			// Counting starts only after writerEnd is set and neither typewriter still reports
			// itself active.
			if( writerEnd && ( !rightTextwiteEffect.isActive && !leftTextwiteEffect.isActive ) )
			{
				if( rightDialogMode == true )
				{
					rightSkipTimeLabel.gameObject.SetActive( true );
					rightNextObject.SetActive( false );
					// Shows whole seconds, rounded to the nearest: 3.0 shows 3, 2.4 shows 2 and
					// 0.4 shows 0.
					rightSkipTimeLabel.text = Mathf.RoundToInt( autoSkipRemaintime ).ToString();
				}
				else
				{
					leftSkipTimeLabel.gameObject.SetActive( true );
					leftNextObject.SetActive( false );
					leftSkipTimeLabel.text = Mathf.RoundToInt( autoSkipRemaintime ).ToString();
				}

				autoSkipRemaintime -= Time.smoothDeltaTime;
				if( autoSkipRemaintime <= 0f )
				{
					// ProcessNextDialog nulls curDialog, so this branch runs at most once per
					// line.
					ProcessNextDialog();
				}
			}
		}
	}

	/// <summary>
	/// Looks up a record by its dialogue code; an unknown code shows nothing.
	/// </summary>
	public void ShowDialogue( string dialogCode )
	{
		LFDBstorymodedialog dialogData = null;

		if( LFMasterData.Instance.storymodedialogData.TryGetValue( dialogCode, out dialogData ) )
		{
			ShowDialogue( dialogData );
		}
	}
			
	

	/// <summary>
	/// The race code chooses the text, voice and portrait variant: "pc" uses the local player's
	/// race, "randpc" uses the story rule's direct player, and a code containing "other" uses one
	/// of the other players.
	/// </summary>
	public void ShowDialogue( LFDBstorymodedialog dialogData )
	{
		// Always true, so each comparison against it below equals the plain Equals result.
		bool rightTF = true;


		startDialogueDirect = true;

		curDialog = dialogData;
		writerEnd = false;

		autoSkipRemaintime = AUTO_SKIP_TIME;

		this.gameObject.SetActive( true );
		rightNextObject.SetActive( true );
		leftNextObject.SetActive( true );
		rightSkipTimeLabel.gameObject.SetActive( false );
		leftSkipTimeLabel.gameObject.SetActive( false );

		string stringKey = dialogData.StringKey;
		string soundKey = dialogData.SoundKey;
		string charImage = dialogData.charimg;
		string rac = string.Empty;

		if ( dialogData.racecode == "pc" )
		{
			LFPlayer _player = LFGameManager.Instance.ActorManager.GetMyPlayer();
			rac = _player.raceData.racecode;
		}
		else if( dialogData.racecode == "randpc" )
		{
			LFStoryRule rule = LFGameManager.Instance.Rule as LFStoryRule;
			if( rule != null )
			{
				rac = rule.directPlayer.raceCode;
			}
		}
		else if( dialogData.racecode.Contains( "other" ) == true )
		{
			LFStoryRule rule = LFGameManager.Instance.Rule as LFStoryRule;
			if( rule != null )
			{
				// The last character is read as a one-based index, so "other2" picks the second
				// player who is not the local player, counted in the dictionary's enumeration
				// order. If there are too few players, the direct player's race stays as the
				// fallback.
				int index = int.Parse( dialogData.racecode.Substring( dialogData.racecode.Length - 1  ) );

				rac = rule.directPlayer.raceCode;
				
				Dictionary<int, LFStoryPlayerData> playingPlayers = rule.GetPlayingPlayers();
				Dictionary<int, LFStoryPlayerData>.Enumerator itr = playingPlayers.GetEnumerator();

				int count = 1;
				for( int i=0; i < playingPlayers.Count; i++ )
				{
					itr.MoveNext();
					LFPlayer player = itr.Current.Value.player;

					if( player.IsMine == true )
					{
						continue;
					}

					if( index == count )
					{
						rac = player.raceData.racecode;
						break;
					}

					count++;
				}
			}
		}

		// Variants apply only when the resolved race code is longer than one character; otherwise
		// the record's own keys and portrait are used as they are.
		if( rac.Length > 1 )
		{
			// The string key holds ';'-separated variants and the first token containing the race
			// wins; for example, with race "r2", the key "line_r1;line_r2" becomes "line_r2".
			string[] stringKeyTokens = dialogData.StringKey.Split( new char[] { ';' } );
			for( int i=0; i < stringKeyTokens.Length; i++ )
			{
				if( stringKeyTokens[ i ].Contains( rac ) == true )
				{
					stringKey = stringKeyTokens[ i ];
					break;
				}
			}

			// Sound tokens are matched by position instead: if the race equals
			// CharacterName.nameString[2], the third sound token is used, provided at least three
			// exist.
			string[] soundKeyTokens = dialogData.SoundKey.Split( new char[] { ';' } );
			for( int i=0; i < CharacterName.nameString.Length; i++ ) 
			{
				if( CharacterName.nameString[ i ] == rac && soundKeyTokens.Length > i )
				{
					soundKey = soundKeyTokens[ i ];
					break;
				}
			}

			// The portrait name is built from the race code and replaces the record's charimg.
			charImage = string.Format( "charimg_{0}_origin", rac );
		}

		// The narrowed key stays local, so the shared master-data record keeps every race's token.
		stringKey = stringKey.Replace( "\\n", "\n" );
		if( soundKey.Length > 1 )
		{
			LFSoundManager.Instance.PlayDialogSoundFile( soundKey, false );
		}

		string texturePath = "AssetBundle/UI/Texture/" + charImage;
		Texture character = null;
		// With asset bundles, the portrait comes from the preloaded "charimg" assets; otherwise it
		// is loaded from Resources under the same name.
		if( LFDataManager.systemInfo.useAssetBundles == true )
		{
			character = LFGameManager.Resource.GetAssetPreLoad<Texture>( "charimg", charImage );
		}
		else
		{
			character = Resources.Load( texturePath ) as Texture;
		}

		// The dim backdrop is hidden only for records whose dialogPoint is "open".
		if( dialogData.dialogPoint.Equals( "open" ) == true )
		{
			dimSprite.SetActive( false );
		}
		else
		{
			dimSprite.SetActive( true );
		}


		skipBtnObject.SetActive( false );
			
		bool emenyMode = dialogData.script_camp.Equals( "enemy" );

		string talkBg = ( emenyMode == true ? "story_talk_bg_enemy" : "story_talk_bg_my" );
		string talkTitle = emenyMode == true ? "story_talk_bg_tltle_enemy" : "story_talk_bg_title_my";

		// Any position other than "right" uses the left slot, and only the chosen slot's root
		// stays active.
		rightDialogMode = ( dialogData.position.Equals( "right" ) == rightTF );

		if( rightDialogMode == true )
		{
			rightSpeakerRoot.SetActive( true );
			leftSpeakerRoot.SetActive( false );

			G.LFGUtil.PlayTweenAnimation( rightSpeakerRoot, true );

			rightTextLabel.text = LFMasterData.GetString( stringKey );
			rightTextwiteEffect.enabled = true;
			rightTextwiteEffect.ResetToBeginning();

			rightSpeakerImg.mainTexture = character;

			// A charname of one character or fewer hides the name plate.
			if( dialogData.charname.Length > 1 )
			{
				rightSpeakerNameObj.SetActive( true );
				rightSpeakerName.text = LFMasterData.GetString( dialogData.charname );
			}
			else
			{
				rightSpeakerNameObj.SetActive( false );
			}

			rightSpeakerNameBG.spriteName = talkTitle;
			rightSpeakerBoard.spriteName = talkBg;
		}
		else
		{
			leftSpeakerRoot.SetActive( true );
			rightSpeakerRoot.SetActive( false );

			G.LFGUtil.PlayTweenAnimation( leftSpeakerRoot, true );

			leftTextLabel.text = LFMasterData.GetString( stringKey );
			leftTextwiteEffect.enabled = true;
			leftTextwiteEffect.ResetToBeginning();

			leftSpeakerImg.mainTexture = character;

			if( dialogData.charname.Length > 1 )
			{
				leftSpeakerNameObj.SetActive( true );
				leftSpeakerName.text = LFMasterData.GetString( dialogData.charname );
			}
			else
			{
				leftSpeakerNameObj.SetActive( false );
			}

			leftSpeakerNameBG.spriteName = talkTitle;
			leftSpeakerBoard.spriteName = talkBg;
		}

		writeEffectSound.Play ();

		// When skipping is off, the line advances at once on its remaintime timer, so clicks and
		// the countdown have no effect on it.
		skipPossible = dialogData.skip_possible.Equals( "on" ) == rightTF;
		if( skipPossible == false )
		{
			ProcessNextDialog();
		}
	}



	/// <summary>
	/// Closes whichever slot is showing, then deactivates the whole panel once the close tween has
	/// had time to run.
	/// </summary>
	public void HideDialogue()
	{
		if( rightSpeakerRoot.activeSelf == true )
		{
			G.LFGUtil.PlayTweenAnimation( rightSpeakerRoot, false );
			rightTextwiteEffect.enabled = false;
		}
		else if( leftSpeakerRoot.activeSelf == true )
		{
			G.LFGUtil.PlayTweenAnimation( leftSpeakerRoot, false );
			leftTextwiteEffect.enabled = false;
		}

		Invoke( "DeActive", HIDE_ANI_TIME );

		LFBGM.RecoverBGMVolume( 0.5f );
	}

	/// <summary>
	/// Lowers the music, then shows the first record in enumeration order that matches the episode,
	/// chapter and point; if nothing matches, nothing is shown.
	/// </summary>
	public void ShowStoryModeDialogue( string episode, string chapter, string point )
	{
		LFBGM.ReduceBGMVolume( 0.7f, 0.5f );

		LFDBstorymodedialog dialogData = null;
		Dictionary<string, LFDBstorymodedialog>.Enumerator itr = LFMasterData.Instance.storymodedialogData.GetEnumerator();
		for( int i=0; i < LFMasterData.Instance.storymodedialogData.Count; i++ )
		{
			itr.MoveNext();

			LFDBstorymodedialog tmpDialogData = itr.Current.Value;
			if( tmpDialogData.episode_code == episode 
				&& tmpDialogData.chapter_code == chapter 
				&& tmpDialogData.dialogPoint == point )
			{
				dialogData = tmpDialogData;
				break;
			}
		}

		if( dialogData != null )
		{
			ShowDialogue( dialogData );
		}
	}

	void DeActive()
	{
		LFBGM.RecoverBGMVolume( 0.5f );

		this.gameObject.SetActive( false );
	}

	/// <summary>
	/// Waits delayTime, plays the close tween of the slot the previous line used, waits
	/// HIDE_ANI_TIME, then shows the next record.
	/// </summary>
	IEnumerator NextDialogShowCo( LFDBstorymodedialog nextDialogData, bool right, float delayTime = 0f )
	{
		yield return new WaitForSeconds( delayTime );

		if( right == true )
		{
			G.LFGUtil.PlayTweenAnimation( rightSpeakerRoot, false );
			rightTextwiteEffect.enabled = false;
		}
		else
		{
			G.LFGUtil.PlayTweenAnimation( leftSpeakerRoot, false );
			leftTextwiteEffect.enabled = false;
		}

		yield return new WaitForSeconds( HIDE_ANI_TIME );

		ShowDialogue( nextDialogData );
	}

	void ProcessNextDialog()
	{
		if( curDialog == null )
		{
			return;
		}

		//마지막인지 체크
		float remainTime = ( skipPossible == false ? curDialog.remaintime * 0.001f : 0f );

		LFDBstorymodedialog nextDialogData = null;

		if( LFMasterData.Instance.storymodedialogData.TryGetValue( curDialog.nextdialog, out nextDialogData ) )
		{
			StartCoroutine( NextDialogShowCo( nextDialogData, rightDialogMode, remainTime ) );
		}
		else if( skipPossible == true )
		{
			Invoke( "HideDialogue", HIDE_ANI_TIME );
			writeEffectSound.Stop ();
		}
		else
		{
			Invoke( "HideDialogue", remainTime );
			writeEffectSound.Stop ();
		}

		// Clearing this stops Update's countdown and makes clicks return early until the next
		// ShowDialogue.
		curDialog = null;
	}


	public void OnClickSkipButton()
	{
	}

	/// <summary>
	/// The first click completes text that is still being written; a later click advances.
	/// </summary>
	public void OnClickNextButton()
	{
		if( curDialog == null )
		{
			return;
		}

		//아직 글씨가 출력 중일때
		if( writerEnd == false || rightTextwiteEffect.isActive == true || leftTextwiteEffect.isActive == true )
		{
			// Both writers are finished whichever slot is showing, and writerEnd is set so the
			// countdown can begin.
			rightTextwiteEffect.Finish();
			leftTextwiteEffect.Finish();

			writerEnd = true;

			writeEffectSound.Stop ();
		}
		//다 출력 했을때
		else
		{
			ProcessNextDialog();
		}
	}

	/// <summary>
	/// Marks the text as complete so Update can start the countdown, and stops the typing sound.
	/// </summary>
	public void OnFinishedWriter()
	{
		writerEnd = true;

		writeEffectSound.Stop ();
	}

}
