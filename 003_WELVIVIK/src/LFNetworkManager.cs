/*
 * Connects gameplay to Photon room events in both directions. Outgoing Send methods wrap a game
 * action in a packet, usually a JSON string, and raise it through SendRaiseEvent, which silently
 * drops the send when the client is not in a room. Incoming events are routed by code:
 * OnNetworkEventRule forwards codes 100 to 149 to the game manager, OnNetworkEventGame applies
 * per-code effects to actors found through LFGameManager.Instance.ActorManager, and
 * OnNetworkEventServerPlugIng handles code 150 replies keyed by a command string. Server-plugin
 * requests go through SendRaiseEventToServerPlugin and carry their JSON under a "data" key in the
 * request's options dictionary. Connection failures pause the game and return to the start scene
 * once the popup is dismissed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using JsonFx.Json;
using socket.io;

public class LFNetworkManager : Singleton<LFNetworkManager> {
	
	public int                           myNetworkSlotIndex = 0;
	public int                           networkPlayerCount = 0;
	/// <summary>
	/// Calls PhotonNetwork.RaiseEvent directly rather than going through SendRaiseEvent, so it
	/// skips the in-room check. Its receivers are set to All, so the sender also receives the start
	/// packet.
	/// </summary>
	public void                          SendStartGame(int    mode)    {
		LFLobby_StartGame packet = LFLobby_StartGame.Create(mode);
		RaiseEventOptions options = new RaiseEventOptions()
		                      {
			                      Receivers = ReceiverGroup.All
		                      };
		PhotonNetwork.RaiseEvent(1, packet.SerializeToStr(), true, options);
	}

	/// <summary>
	/// Sends an empty string as the payload with null options. Photon's default receivers exclude
	/// the sender, so only the other room members get it.
	/// </summary>
	public void SendReadyLobby()                                                {
		Debug.LogWarning("SendReadyLobby");
		SendRaiseEvent(LFGAMEPROTOCOLID.SERVER_PLUGIN_LOBBY_READY, string.Empty, true, null);
	}

	public void SendLobbyEIcon(int          viewid, int type)                 {
		// Passing null options uses Photon's default receiver group, so the local client is not
		// sent its own icon event.
		SendRaiseEvent(LFGAMEPROTOCOLID.LOBBY_EICON, LFLobby_EIcon.Create(viewid, type).SerializeToStr(), true,
		               null);
	}

	/// <summary>
	/// Receivers are set to All here, so the sender gets its own status change back through the
	/// event callback, the same as every other room member.
	/// </summary>
	public void SendLobbyUserStatus(int     playerid, int status)               {
		RaiseEventOptions options = new RaiseEventOptions()
		                      {
			                      Receivers = ReceiverGroup.All
		                      };
		SendRaiseEvent(LFGAMEPROTOCOLID.LOBBY_USER_STATUS, LFLobby_UserStatus.Create(playerid, status).SerializeToStr(),
		               true, options);
	}

	/// <summary>
	/// Like the status update above, this broadcasts to All, the sender included, so every client
	/// applies the race code change through the same receive path.
	/// </summary>
	public void SendLobbyUserChangeCharacter(int playerid, string raceCode)    {
		RaiseEventOptions options = new RaiseEventOptions()
		                      {
			                      Receivers = ReceiverGroup.All
		                      };
		SendRaiseEvent(LFGAMEPROTOCOLID.LOBBY_USER_CHAR_CHANGE,
		               LFLobby_UserCharacterChange.Create(playerid, raceCode).SerializeToStr(), true, options);
	}

	public void           OnEnterLobby(GameObject eventreceiver)                {  }
	public void           OnLeaveLobby()                                        {  }
	public void           OnNetworkEventLobby(byte            eventcode, object content, int senderid) { }
	public void           OnEnterGame(GameObject eventreceiver)                 {  }
	public void           OnLeaveGame()                                         {  }

	/// <summary>
	/// Accepts only codes from 100 up to but not including 150. Code 150 is left to
	/// OnNetworkEventServerPlugIng, and lower codes are left to OnNetworkEventGame.
	/// </summary>
	public void OnNetworkEventRule(byte eventcode, object content, int senderid) {
		if (eventcode < 100 || eventcode >= 150)
		{
			return;
		}

		// The content must be a string for these codes. A payload of any other type throws
		// InvalidCastException at this cast.
		string packetJson = (string) content;
		LFGameManager.Instance.OnGameNetworkEvent((LFGAMEPROTOCOLID) eventcode, packetJson, senderid);
	}

	/// <summary>
	/// Logs the failure, pauses the game and shows a localized OK popup. Nothing else happens until
	/// the player confirms the popup.
	/// </summary>
	public void OnPhotonJoinRoomFailed(object[] codeAndMsg) {
		Debug.LogWarning("OnPhotonJoinRoomFailed PhotonServer : " + codeAndMsg);
		LFGameManager.Instance.pauseGame = true;
		string message = LFMasterData.Format("Alertpopup_bt_ng6");
		LFCommonPopup.MessageBox(message, LFCommonPopup.TYPE.OK,
		                         delegate(LFCommonPopup.RESULT              result)
		                         {
			                         // These steps run inside the popup callback, in this order:
			                         // load StartScene, close the socket connection, then set
			                         // isLogout on the game manager.
			                         UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
			                         MonoSingleton<LFSocketManager>.Instance.CloseSocket();
			                         LFGameManager.Instance.isLogout = true;
		                         });
	}
	
	/// <summary>
	/// Follows the same flow as a failed room join, with a different popup text key. The game
	/// pauses, and confirming the popup returns to StartScene, closes the socket and marks logout.
	/// </summary>
	public void OnConnectionFail(DisconnectCause         cause) {
		Debug.LogWarning("OnConnectionFail PhotonServer : " + cause);
		LFGameManager.Instance.pauseGame = true;
		string message = LFMasterData.Format("Alertpopup_neterror1");
		LFCommonPopup.MessageBox(message, LFCommonPopup.TYPE.OK,
		                         delegate(LFCommonPopup.RESULT    result)
		                         {
			                         UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
			                         MonoSingleton<LFSocketManager>.Instance.CloseSocket();
			                         LFGameManager.Instance.isLogout = true;
		                         });
	}

	public void OnDisconnectedFromPhoton() {
		Debug.LogWarning("Disconnected From Server");
	}

	/// <summary>
	/// Only forwards the callback. All handling of a departed player lives in LFGameManager.
	/// </summary>
	public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) {
		LFGameManager.Instance.OnPhotonPlayerDisconnected(otherPlayer);
	}
	
	/// <summary>
	/// Only forwards the callback. Any master-only duties are decided by LFGameManager when the
	/// master client changes.
	/// </summary>
	public void OnMasterClientSwitched(PhotonPlayer      newMasterClient) {
		LFGameManager.Instance.OnMasterClientSwitched(newMasterClient);
	}

	/// <summary>
	/// Dispatches gameplay events by casting the byte code to LFGAMEPROTOCOLID. Codes with no case
	/// fall out of the switch and are ignored. Most cases look up the actor by view id and skip the
	/// event when it is missing, because the actor may have been removed locally before a late
	/// packet arrives.
	/// </summary>
	public void OnNetworkEventGame(byte eventcode, object content, int senderid) {
		switch ((LFGAMEPROTOCOLID) eventcode)
		{
			case LFGAMEPROTOCOLID.DIE:
			{
				// DIE and REVIVE carry a raw boxed int, since SendDieMessage and SendReviveMessage
				// pass the view id itself and not a JSON string, so the payload is unboxed here
				// instead of deserialized.
				int viewId = (int) content;
				LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(viewId);
				if (player != null)
				{
					player.OnDie();
				}

				break;
			}
			case LFGAMEPROTOCOLID.REVIVE:
			{
				int viewId = (int) content;
				LFPlayer player = LFGameManager.Instance.ActorManager.GetPlayer(viewId);
				if (player != null)
				{
					player.OnRevive();
				}

				break;
			}
			case LFGAMEPROTOCOLID.GOT_ITEM:
			{
				// The remaining cases turn the content into text with ToString and deserialize it
				// into the packet type matching the code. A mismatched payload fails inside
				// Util.DeserializeFromStr.
				LFGame_GotItem packet = Util.DeserializeFromStr<LFGame_GotItem>(content.ToString());
				LFPlayer       player = LFGameManager.Instance.ActorManager.GetPlayer(packet.playerid);
				if (player != null)
				{
					player.OnGetItem(packet.itemViewId, (LFMapItem.TYPE) packet.itemType);
				}

				break;
			}
			case LFGAMEPROTOCOLID.ATTACK_PLAYER_ANGLE:
			{
				// Only combo and angle are used on receipt. The damage field that
				// SendPlayerAttackAngle fills in is not read here.
				LFGame_AttackPlayer packet = Util.DeserializeFromStr<LFGame_AttackPlayer>(content.ToString());
				LFActor             attacker = LFGameManager.Instance.ActorManager.GetPlayer(packet.viewId);
				if (attacker != null)
				{
					attacker.OnComboFire(packet.combo, packet.angle);
					attacker.View.OnAttack();
				}

				break;
			}
			case LFGAMEPROTOCOLID.CHANGED_PLAYER_HP:
			{
				// Only the hp field is applied. The shieldhp value packed by SendChangedPlayerHp
				// is not passed to the actor in this handler.
				LFGame_ChangedPlayerHp packet = Util.DeserializeFromStr<LFGame_ChangedPlayerHp>(content.ToString());
				LFActor                actor = LFGameManager.Instance.ActorManager.GetActor(packet.viewId);
				if (actor != null)
				{
					actor.SetHp(packet.hp);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_DAMAGE:
			{
				LFGame_PlayerDamage packet = Util.DeserializeFromStr<LFGame_PlayerDamage>(content.ToString());
				LFActor             target = LFGameManager.Instance.ActorManager.GetActor(packet.viewId);
				LFActor             attacker = LFGameManager.Instance.ActorManager.GetActor(packet.attackerId);
				// Both actors must resolve, because OnDamage takes the attacker. If either one is
				// missing, for example because the attacker already left, the damage is dropped
				// entirely.
				if ((bool) target && (bool) attacker)
				{
					target.OnDamage(attacker, packet.damage, packet.cri, packet.avo, packet.dash);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_HEAL:
			{
				LFGame_PlayerHeal packet = Util.DeserializeFromStr<LFGame_PlayerHeal>(content.ToString());
				LFActor           target = LFGameManager.Instance.ActorManager.GetActor(packet.viewId);
				LFActor           healer = LFGameManager.Instance.ActorManager.GetActor(packet.attackerId);
				// Only the target must exist. The healer is passed as found and may be null when
				// its view id no longer maps to an actor.
				if ((bool) target)
				{
					target.OnHealing(packet.damage, healer);
				}

				break;
			}
			case LFGAMEPROTOCOLID.NONPLAYER_DAMAGE:
			{
				LFGame_NonPlayerDamage packet = Util.DeserializeFromStr<LFGame_NonPlayerDamage>(content.ToString());
				LFActor                target = LFGameManager.Instance.ActorManager.GetActor(packet.viewId);
				if ((bool) target)
				{
					// The damage type travels as an int and is cast back to NONPLAYERDAMAGETYPE.
					// No attacker is involved in this kind of damage.
					target.OnDamageNonPlayer((NONPLAYERDAMAGETYPE) packet.type, packet.damage);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_CHANGE_STATUS:
			{
				LFGame_PlayerChangeStatus packet = Util.DeserializeFromStr<LFGame_PlayerChangeStatus>(content.ToString());
				LFActor                   actor = LFGameManager.Instance.ActorManager.GetActor(packet.viewid);
				if (actor != null)
				{
					Debug.Log("PLAYER_CHANGE_STATUS :" + (PlayerStatus) packet.changestatus + ":" + actor.name);
					// The status arrives as a byte and is cast back to PlayerStatus. It is applied
					// with the fixed second argument 1f, not with a value from the packet.
					actor.statusEffectManager.SetPlayerStatus((PlayerStatus) packet.changestatus, 1f);
				}

				break;
			}
			case LFGAMEPROTOCOLID.EFFECT_FINISH:
			{
				LFGame_EffectFinish packet = Util.DeserializeFromStr<LFGame_EffectFinish>(content.ToString());
				PhotonView          effectView = PhotonView.Find(packet.viewId);
				// The view is found directly through PhotonView.Find, not the actor manager,
				// because the effect object is not an actor. The Unity bool test also treats a
				// destroyed view as absent.
				if (!effectView)
				{
					break;
				}

				LFBulletDestorier bulletDestroyer = effectView.GetComponent<LFBulletDestorier>();
				// Only views that carry an LFBulletDestorier component react. Any other object
				// with this view id ignores the finish event.
				if ((bool) bulletDestroyer)
				{
					bulletDestroyer.BulletFinish();
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_CC:
			{
				LFGame_PlayerCC packet = Util.DeserializeFromStr<LFGame_PlayerCC>(content.ToString());
				LFActor         target = LFGameManager.Instance.ActorManager.GetActor(packet.targetViewId);
				if (target != null)
				{
					// The CC kind travels as an enum member name, which SendPlayerCC sends as a
					// string. Enum.Parse turns it back into PlayerStatus and throws if the name is
					// not a member.
					target.OnProcessCC((PlayerStatus) Enum.Parse(typeof(PlayerStatus), packet.cc), packet.param1);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_OPT:
			{
				LFGame_PlayerOPT packet = Util.DeserializeFromStr<LFGame_PlayerOPT>(content.ToString());
				LFActor          actor = LFGameManager.Instance.ActorManager.GetActor(packet.viewId);
				if (actor != null)
				{
					actor.OnProcessOpt(packet.opt);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_ROT:
			{
				LFGame_PlayerRot packet = Util.DeserializeFromStr<LFGame_PlayerRot>(content.ToString());
				LFActor          actor = LFGameManager.Instance.ActorManager.GetActor(packet.viewId);
				if (actor != null)
				{
					// PLAYER_ROT calls OnFireWeapon with combo and angle. ATTACK_PLAYER_ANGLE
					// above instead calls OnComboFire and then also plays the view's attack.
					actor.OnFireWeapon(packet.combo, packet.angle);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_EFFECT:
			{
				LFGame_PlayerEffect packet = Util.DeserializeFromStr<LFGame_PlayerEffect>(content.ToString());
				LFActor             actor = LFGameManager.Instance.ActorManager.GetActor(packet.viewId);
				if ((bool) actor)
				{
					// One event code covers both adding and removing an effect. isAdd picks the
					// branch, and the duration is used only when adding.
					if (packet.isAdd)
					{
						actor.statusEffectManager.GetEffect((PlayerEffect) packet.effectType, packet.duration);
					}
					else
					{
						actor.statusEffectManager.RemoveEffect((PlayerEffect) packet.effectType);
					}
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_SETEFFECT:
			{
				LFGame_SetPlayerEffect packet = Util.DeserializeFromStr<LFGame_SetPlayerEffect>(content.ToString());
				LFActor                target = LFGameManager.Instance.ActorManager.GetActor(packet.targetId);
				if ((bool) target)
				{
					// The effect is applied with the fixed duration argument 2f, not with the
					// duration packed by SendSetPlayerEffect.
					target.statusEffectManager.GetEffect((PlayerEffect) packet.effectType, 2f);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_ON_USE_SKILL:
			{
				LFGame_OnUseSkill packet = Util.DeserializeFromStr<LFGame_OnUseSkill>(content.ToString());
				LFPlayer          player = LFGameManager.Instance.ActorManager.GetPlayer(packet.viewId);
				// The target is looked up with GetPlayer, so a non-player target or the default -1
				// id from SendPlayerOnUseSkill yields whatever GetPlayer returns for an unknown
				// id. The skill still runs when only the user is found.
				LFActor           target = LFGameManager.Instance.ActorManager.GetPlayer(packet.targetviewId);
				if (player != null)
				{
					player.View.OnSkillUse(0);
					player.skill.OnUseSkill(target);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_PUSH:
			{
				LFGame_PlayerPush packet  = Util.DeserializeFromStr<LFGame_PlayerPush>(content.ToString());
				LFPlayer          pusher = LFGameManager.Instance.ActorManager.GetPlayer(packet.viewId);
				LFPlayer          target = LFGameManager.Instance.ActorManager.GetPlayer(packet.targetviewId);
				// Only the pushed player is required. The pusher is passed as found and may be
				// null.
				if (target != null)
				{
					target.OnPlayerPush(pusher, packet.pushangle);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_FORCEIDLE:
			{
				LFGame_PlayerForceIdle packet  = Util.DeserializeFromStr<LFGame_PlayerForceIdle>(content.ToString());
				LFActor                actor = LFGameManager.Instance.ActorManager.GetActor(packet.viewId);
				if (actor != null)
				{
					// Goes through the actor's LFActor3DView to force the idle state. The log line
					// below runs even when the actor was not found.
					actor.GetView<LFActor3DView>().RealForceIdle();
				}
				Debug.Log(actor);
				break;
			}
			case LFGAMEPROTOCOLID.CREATE_TRAP:
			{
				LFGame_CreateTrap packet = Util.DeserializeFromStr<LFGame_CreateTrap>(content.ToString());
				// Trap events carry no null checks here. They are sent through
				// SendRaiseEventToMaster, so only the master client receives them and
				// LFTrapManager applies them there.
				LFTrapManager.instance.OnCreateTrap(packet.ownerviewid, packet.createCount);
				break;
			}
			case LFGAMEPROTOCOLID.REMOVE_TRAP:
			{
				LFGame_RemoveTrap packet = Util.DeserializeFromStr<LFGame_RemoveTrap>(content.ToString());
				LFTrapManager.instance.OnRemoveTrap(packet.trapViewId);
				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_KILL_BONUS:
			{
				LFGame_PlayerKillBonus packet  = Util.DeserializeFromStr<LFGame_PlayerKillBonus>(content.ToString());
				LFPlayer               killer = LFGameManager.Instance.ActorManager.GetPlayer(packet.KillerViewId);
				LFPlayer               killedPlayer = LFGameManager.Instance.ActorManager.GetPlayer(packet.killedViewId);
				// Only the killer is required. The killed player is looked up but not used in this
				// case.
				if (killer != null)
				{
					killer.GetView<LFActor3DView>().ShowKill();
					// Heals a share of the killer's maximum HP, truncated to an int. For example,
					// MaxHp 1005 with killBonusRate 0.1 gives 100.5, which becomes 100.
					killer.IncreaseHp((int) (killer.MaxHp * LFGameManager.Instance.Rule.killBonusRate));
					killer.AddKillCount();
				}

				break;
			}
		}
	}
	
	/// <summary>
	/// Every send path in this class except SendStartGame funnels through this method. Outside a
	/// room the send returns silently, with no error or queueing. Null options mean Photon's
	/// default receivers, which leave out the sender.
	/// </summary>
	public static void SendRaiseEvent(LFGAMEPROTOCOLID         protocolid, object       content, bool reliable = true,  RaiseEventOptions option = null) {
		if (!PhotonNetwork.inRoom) {
			return;
		}
		PhotonNetwork.RaiseEvent((byte) protocolid, content, reliable, option);
	}

	/// <summary>
	/// Sends to the master client only. When the caller passes options, that same object has its
	/// Receivers overwritten to MasterClient; otherwise a fresh options object is created.
	/// </summary>
	public static void SendRaiseEventToMaster(LFGAMEPROTOCOLID protocolid, object content, bool reliable = true,  RaiseEventOptions option = null) {
		if (!PhotonNetwork.inRoom) {
			return;
		}
		RaiseEventOptions raiseEventOptions = option;
		if (option == null)
		{
			raiseEventOptions = new RaiseEventOptions();
		}
		raiseEventOptions.Receivers = ReceiverGroup.MasterClient;
		PhotonNetwork.RaiseEvent((byte) protocolid, content, reliable, raiseEventOptions);
	}

	public void SendRule_GameTimeEvent(int value) {
		LFGame_Rule_GameTimeEvent packet = new LFGame_Rule_GameTimeEvent() {timeevent = value};
		SendRaiseEvent(LFGAMEPROTOCOLID.RULE_GAMETIMEEVENT, packet.SerializeToStr(), true, null);
	}

	public void SendDieMessage(int          viewId)           {
		// Sends the view id as a raw int and not as a JSON string, which is why the DIE case
		// unboxes the content directly.
		SendRaiseEvent(LFGAMEPROTOCOLID.DIE, viewId, true, null);
	}

	public void SendReviveMessage(int                   viewId)                                          {
		SendRaiseEvent(LFGAMEPROTOCOLID.REVIVE, viewId, true, null);
	}

	public void SendGotItem(int                         targetid, int itemViewId, LFMapItem.TYPE type)   {
		LFGame_GotItem packet =
			new LFGame_GotItem() {playerid = targetid, itemViewId = itemViewId, itemType = (int) type};
		SendRaiseEvent(LFGAMEPROTOCOLID.GOT_ITEM, packet.SerializeToStr(), true, null);
	}

	public void SendGainTeamBattleFlagPlayer(int        gainplayerid, bool isgain)                       {
		LFGame_TeamBattleGainFlagPlayer packet = new LFGame_TeamBattleGainFlagPlayer()
			                                    {GainPlayerID = gainplayerid, isGain = isgain};
		// The master client sends with default receivers, which reach every other player. Any
		// other client sends only to the master, which presumably relays or applies the change.
		// The two flag methods below follow the same split.
		if (PhotonNetwork.isMasterClient)
		{
			SendRaiseEvent(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GAINFLAGPLAYER, packet.SerializeToStr(), true,
			               null);
		}
		else
		{
			SendRaiseEventToMaster(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GAINFLAGPLAYER, packet.SerializeToStr(), true,
			                       null);
		}
	}

	public void               SendGetTeamBattleFlag(int         getplayerid) {
		LFGame_TeamBattleGetFlag packet = new LFGame_TeamBattleGetFlag() {GetPlayerID = getplayerid};
		if (PhotonNetwork.isMasterClient)
		{
			SendRaiseEvent(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GETFLAG, packet.SerializeToStr(), true,
			               null);
		}
		else
		{
			SendRaiseEventToMaster(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GETFLAG, packet.SerializeToStr(), true,
			                       null);
		}
	}

	public void SendDropTeamBattleFlag(int dropplayerid, Vector3           droppos) {
		LFGame_TeamBattleDropFlag packet = new LFGame_TeamBattleDropFlag()
			                              {DropPlayerID = dropplayerid, DropPosition = droppos};
		if (PhotonNetwork.isMasterClient)
		{
			SendRaiseEvent(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_DROPFLAG, packet.SerializeToStr(), true,
			               null);
		}
		else
		{
			SendRaiseEventToMaster(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_DROPFLAG, packet.SerializeToStr(), true,
			                       null);
		}
	}

	/// <summary>
	/// Uses null options, so the sender does not receive its own point update. The team value is
	/// stored as the PunTeams.Team enum in the packet.
	/// </summary>
	public void SendGainTeamBattlePoint(int playerid, PunTeams.Team team, float gain, float total) {
		LFGame_TeamBattleGainPoint packet =
			new LFGame_TeamBattleGainPoint()
				{gainPlayerID = playerid, gainTeam = team, gainPoint = gain, totalPoint = total};
		SendRaiseEvent(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GAINPOINT, packet.SerializeToStr(), true, null);
	}

	/// <summary>
	/// Packs damage along with angle and combo, although the ATTACK_PLAYER_ANGLE receiver reads
	/// only combo and angle.
	/// </summary>
	public void SendPlayerAttackAngle(int playerViewId, float attackAngle, int attackCombo, int attackDamage)  {
		LFGame_AttackPlayer packet = new LFGame_AttackPlayer()
		                        {
			                        viewId = playerViewId, angle = attackAngle, combo = attackCombo,
			                        damage = attackDamage
		                        };
		SendRaiseEvent(LFGAMEPROTOCOLID.ATTACK_PLAYER_ANGLE, packet.SerializeToStr(), true, null);
	}

	public void SendChangedPlayerHp(int playerViewId, int changedHp, int                changedshieldhp) {
		LFGame_ChangedPlayerHp packet = new LFGame_ChangedPlayerHp()
		                           {viewId = playerViewId, hp = changedHp, shieldhp = changedshieldhp};
		SendRaiseEvent(LFGAMEPROTOCOLID.CHANGED_PLAYER_HP, packet.SerializeToStr(), true, null);
	}

	public void SendNonPlayerDamage(int damageType, int  playerViewId, int playerDamage) {
		LFGame_NonPlayerDamage packet = new LFGame_NonPlayerDamage()
		                           {type = damageType, viewId = playerViewId, damage = playerDamage};
		SendRaiseEvent(LFGAMEPROTOCOLID.NONPLAYER_DAMAGE, packet.SerializeToStr(), true, null);
	}

	public void SendPlayerDamage(int    playerViewId, int attackerViewId, int  playerDamage, bool isCritical, bool isAvoid,         bool isDashAttack) {
		LFGame_PlayerDamage packet = new LFGame_PlayerDamage()
		                        {
			                        viewId = playerViewId, damage = playerDamage, cri = isCritical,
			                        attackerId = attackerViewId, avo = isAvoid, dash = isDashAttack
		                        };
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_DAMAGE, packet.SerializeToStr(), true, null);
	}

	public void SendPlayerHeal(int      playerViewId, int healerViewId, int  healValue) {
		LFGame_PlayerHeal packet = new LFGame_PlayerHeal()
		                      {viewId = playerViewId, damage = healValue, attackerId = healerViewId};
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_HEAL, packet.SerializeToStr(), true, null);
	}

	/// <summary>
	/// The status is narrowed to a byte, so PlayerStatus values must fit in 0 to 255 to arrive
	/// unchanged.
	/// </summary>
	public void SendPlayerChangeStatus(int                       playerViewId, PlayerStatus status) {
		LFGame_PlayerChangeStatus packet = new LFGame_PlayerChangeStatus()
		                              {
			                              viewid = playerViewId, changestatus = (byte) status
		                              };
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_CHANGE_STATUS, packet.SerializeToStr(), true, null);
	}

	public void SendEffectFinish(int     effectViewId) {
		LFGame_EffectFinish packet = new LFGame_EffectFinish() {viewId = effectViewId};
		SendRaiseEvent(LFGAMEPROTOCOLID.EFFECT_FINISH, packet.SerializeToStr(), true, null);
	}

	/// <summary>
	/// The CC is sent by name as a string. The receiver parses it with Enum.Parse, so ccName must
	/// exactly match a PlayerStatus member name.
	/// </summary>
	public void SendPlayerCC(int playerViewId, int destViewId, string ccName, float param) {
		LFGame_PlayerCC packet = new LFGame_PlayerCC()
		                    {viewId = playerViewId, targetViewId = destViewId, cc = ccName, param1 = param};
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_CC, packet.SerializeToStr(), true, null);
	}

	public void SendPlayerOPT(int playerViewId, string destopt) {
		LFGame_PlayerOPT packet = new LFGame_PlayerOPT() {viewId = playerViewId, opt = destopt};
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_OPT, packet.SerializeToStr(), true, null);
	}

	/// <summary>
	/// Damage defaults to 1 when the caller omits it.
	/// </summary>
	public void SendChangeBlockHP(int   blockid, int hp, int   damage = 1) {
		SendRaiseEvent(LFGAMEPROTOCOLID.CHANGE_BLOCK_HP, LFGame_ChangeBlockHP.Create(blockid, hp, damage).SerializeToStr(),
		               true, null);
	}

	public void SendReviveBlock(int     blockid) {
		SendRaiseEvent(LFGAMEPROTOCOLID.REVIVE_BLOCK, LFGame_ReviveBlock.Create(blockid).SerializeToStr(), true,
		               null);
	}

	public void SendDisableBlock(int    blockid) {
		SendRaiseEvent(LFGAMEPROTOCOLID.DISABLE_BLOCK, LFGame_DisableBlock.Create(blockid).SerializeToStr(), true,
		               null);
	}

	public void SendPlayerShootRotation(int                playerViewId, int    combo, float angle) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_ROT, LFGame_PlayerRot.Create(playerViewId, combo, angle).SerializeToStr(),
		               true, null);
	}

	/// <summary>
	/// The effect is narrowed to a byte for the packet and cast back to PlayerEffect on receipt.
	/// </summary>
	public void SendPlayerEffectChanged(int                       playerViewId, PlayerEffect effect, bool isAdd, float duration) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_EFFECT,
		               LFGame_PlayerEffect.Create(playerViewId, (byte) effect, isAdd, duration).SerializeToStr(), true,
		               null);
	}

	public void SendSetPlayerEffect(int                 playerViewId, int    targetViewId, PlayerEffect effect, float duration) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_SETEFFECT,
		               LFGame_SetPlayerEffect.Create(playerViewId, targetViewId, (byte) effect, duration)
		                                     .SerializeToStr(), true, null);
	}

	/// <summary>
	/// targetViewId defaults to -1 for skills used without a target.
	/// </summary>
	public void SendPlayerOnUseSkill(int playerViewId,     int targetViewId = -1) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_ON_USE_SKILL,
		               LFGame_OnUseSkill.Create(playerViewId, targetViewId).SerializeToStr(), true,
		               null);
	}

	/// <summary>
	/// Unlike most gameplay sends, this broadcasts to All, so the pushing client also runs
	/// OnPlayerPush through the receive path.
	/// </summary>
	public void SendPlayerPush(int      playerViewId,     int targetViewId, float angle) {
		RaiseEventOptions options = new RaiseEventOptions();
		options.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_PUSH, LFGame_PlayerPush.Create(playerViewId, targetViewId, angle).SerializeToStr(),
		               true, options);
	}

	public void SendPlayerforceIdle(int playerViewId) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_FORCEIDLE,
		               new LFGame_PlayerForceIdle() {viewId = playerViewId}.SerializeToStr(), true,
		               (null));
	}

	public void SendCreateTrap(int                      count, int    ownerid) {
		LFGame_CreateTrap packet = new LFGame_CreateTrap() {ownerviewid = ownerid, createCount = count};
		// Trap creation and removal go only to the master client. The TRAP cases in
		// OnNetworkEventGame therefore run on the master alone.
		SendRaiseEventToMaster(LFGAMEPROTOCOLID.CREATE_TRAP, packet.SerializeToStr(), true, null);
	}

	public void SendRemoveTrap(int                      viewid) {
		LFGame_RemoveTrap packet = new LFGame_RemoveTrap() {trapViewId = viewid};
		SendRaiseEventToMaster(LFGAMEPROTOCOLID.REMOVE_TRAP, packet.SerializeToStr(), true, null);
	}

	public void SendGameFinish(PunTeams.Team winTeam) {
		SendRaiseEvent(LFGAMEPROTOCOLID.GAME_FINISH, LFGame_Finish.Create((byte) winTeam).SerializeToStr(), true,
		               null);
	}

	/// <summary>
	/// Broadcast to All, so the sender also runs the PLAYER_KILL_BONUS case, including the HP gain,
	/// the kill display and the kill count.
	/// </summary>
	public void SendKillBonus(int                       killerViewId, int    targetViewId) {
		RaiseEventOptions options = new RaiseEventOptions();
		options.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_KILL_BONUS,
		               new LFGame_PlayerKillBonus() {KillerViewId = killerViewId, killedViewId = targetViewId}
		                     .SerializeToStr(), true, options);
	}

	public void SendBossChangePhase(string phase) {
		SendRaiseEvent(LFGAMEPROTOCOLID.BOSS_CHANGEPHASE, LFGame_BossChangePhase.Create(phase).SerializeToStr(), true,
		               null);
	}

	public void SendTeamBattleGameEnd(PunTeams.Team winteam) {
		if (!PhotonNetwork.isMasterClient) return;
	}

	public void SendStoryGameEnd(bool   iswin) {
		if (PhotonNetwork.isMasterClient is false) return;
	}

	/// <summary>
	/// The movie skip, the trigger event, the direct-end ready signal, the portal events and the
	/// sleep mode event below are all broadcast to All, so every client, the sender included, sees
	/// the same event.
	/// </summary>
	public void SendMovieSkip(int                            photonplayerid) {
		RaiseEventOptions options = new RaiseEventOptions();
		options.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.MOVIE_SKIP, new LFGame_MovieSkip() {playerID = photonplayerid}.SerializeToStr(),
		               true, options);
	}

	public void SendTriggerEvent(
		int            eventid,     string triggerkey, int    targetviewid,         string param1 = "",
		string param2 = "") {
		RaiseEventOptions options = new RaiseEventOptions();
		options.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.TRIGGER_EVENT,
		               LFGame_TriggerEvent.Create(eventid, triggerkey, targetviewid, param1, param2).SerializeToStr(),
		               true, options);
	}

	public void SendDirectEndReady(int    photonplayerid) {
		RaiseEventOptions options = new RaiseEventOptions();
		options.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.DIRECTEND_READY,
		               new LFGame_Story_DirectEndReady() {playerID = photonplayerid}.SerializeToStr(), true, options);
	}

	public void SendPortalIn(int  photonplayerid, int portalID, int chapterID) {
		RaiseEventOptions options = new RaiseEventOptions();
		options.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.PORTAL_IN,
		               new LFGame_Story_Portal() {playerID = photonplayerid, portalID = portalID, chapterID = chapterID}
		                     .SerializeToStr(), true, options);
	}
	
	public void SendPortalOut(int photonplayerid, int portalID, int chapterID) {
		RaiseEventOptions options = new RaiseEventOptions();
		options.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.PORTAL_OUT,
		               new LFGame_Story_Portal() {playerID = photonplayerid, portalID = portalID, chapterID = chapterID}
		                     .SerializeToStr(), true, options);
	}

	public void SendNetworkTest(string msg) {
		// The message string is raised as the raw payload with no JSON wrapping, using default
		// receivers.
		SendRaiseEvent(LFGAMEPROTOCOLID.NETWORK_TEST, msg, true, null);
	}

	public void SendSleepModeActive(int photonplayerid, int playerviewid, bool isactive) {
		RaiseEventOptions options = new RaiseEventOptions();
		options.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.SLEEPMODE_ACTIVE,
		               new LFGame_SleepModeActive()
			               {playerID = photonplayerid, playerViewID = playerviewid, isActive = isactive}.SerializeToStr(),
		               true, options);
	}

	/// <summary>
	/// Acts only on the current master client inside a room that has more than one player. It hands
	/// the master role to whatever masterClient.GetNext() returns.
	/// </summary>
	public void RequestChangeMaster() {
		if (!PhotonNetwork.inRoom || !PhotonNetwork.isMasterClient)
		{
			return;
		}
		if (PhotonNetwork.playerList.Length <= 1)
		{
			return;
		}
		Debug.LogError("Master Change To" + PhotonNetwork.masterClient.GetNext().NickName);
		PhotonNetwork.SetMasterClient(PhotonNetwork.masterClient.GetNext());
	}

	/// <summary>
	/// Parses a plugin reply into the generic header wrapper. T fixes the type of the header's data
	/// field.
	/// </summary>
	public LFServerPluginResHeader<T> DeserializeToPluginHeader<T>(string str) where T : LFServerPluginResDataBase, new() {
		return Util.DeserializeFromStr<LFServerPluginResHeader<T>>(str);
	}

	/// <summary>
	/// Reads the whole envelope and returns only its data payload. Use the header method when the
	/// command field is also needed.
	/// </summary>
	public T DeserializeToPluginData<T>(string str) where T : LFServerPluginResDataBase, new() {
		LFServerPluginResHeader<T> header = DeserializeToPluginHeader<T>(str);
		return header.data;
	}

	public string SerializeFromPluginData<T>(LFServerPluginResHeader<T> obj) where T : LFServerPluginResDataBase, new() {
		return Util.SerializeToStr(obj);
	}

	/// <summary>
	/// Handles server-plugin replies, which arrive only on code 150. The content must be a JSON
	/// string. The header is first read with the base data type just to get the command, and then
	/// each branch deserializes the whole content again into its own response type. A command that
	/// matches no branch falls through and nothing happens.
	/// </summary>
	public void OnNetworkEventServerPlugIng(byte eventcode, object content, int senderid) {
		if (eventcode != 150)
		{
			return;
		}

		string contentJson = (string) content;
		// This first pass reads only the command field. The data field is typed as the base class,
		// so command-specific data is not read here.
		LFServerPluginResHeader<LFServerPluginResDataBase> header = DeserializeToPluginHeader<LFServerPluginResDataBase>(contentJson);
		Debug.LogWarning("Get ServerPlugin Event : " + header.command + ":" + content);
		LFGameScene gameScene = LFGameManager.Instance.uiScene as LFGameScene;
		var gameRule = LFGameManager.Instance.Rule;
		string handledCommand = header.command;

		// The ready reply is only deserialized and logged. No game state changes.
		if (handledCommand == "ready")
		{
			var serverPlayerDataReady = JsonReader.Deserialize<LFServerPlayerDataReady>((string) content);
			Debug.Log($"Get ServerPlugin Ready{content}");
			return;
		}

		// The start reply calls GameReadyGo on the game manager. Any countdown or ready sequence
		// is left to that method.
		if (handledCommand == "start")
		{
			var serverPluginResDataStart = JsonReader.Deserialize<LFServerPluginResDataStart>((string) content);
			Debug.Log($"Get ServerPlugin Start{(string) content}");
			LFGameManager.Instance.GameReadyGo();
			return;
		}

		// Passes the deserialized end data to the current rule's OnReceiveGameEnd.
		if (handledCommand == "end")
		{
			var serverPluginResDataGameEnd = JsonReader.Deserialize<LFServerPluginResDataGameEnd>((string) content);
			Debug.LogWarning($"Get ServerPlugin Game End{(string) content}");
			LFGameManager.Instance.Rule.OnReceiveGameEnd(serverPluginResDataGameEnd.data);
			return;
		}

		if (handledCommand == "notice")
		{
			var serverPluginResDataNotice = JsonReader.Deserialize<LFServerPluginResDataNotice>((string) content);
			Debug.Log($"Get ServerPlugin Notice{serverPluginResDataNotice}");
			return;
		}

		// The kill reply carries team kill counts and the fight participants. Squad mode copies
		// the A and B kill counts into the team battle points before the kill UI is built, and
		// this runs even when the current scene is not a LFGameScene.
		if (handledCommand == "kill")
		{
			var serverPluginResKillData = JsonReader.Deserialize<LFServerPluginResKillData>((string) content);
			Debug.Log($"Get ServerPlugin Kill {content}");
			if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad)
			{
				LFGameManager.Instance.Rule.OnSetTeamBattlePoint(serverPluginResKillData.data.killinfo.A,
				                                                 serverPluginResKillData.data.killinfo.B);
			}

			if (gameScene != null)
			{
				var killer = LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResKillData.data.fight.killer);
				var deadPlayer = LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResKillData.data.fight.dead);
				// The kill bonus runs only when both the killer and the dead player resolve to
				// local players by uuid.
				if (killer != null && deadPlayer != null)
				{
					LFGameManager.Instance.Rule.SetKillBonus(killer, deadPlayer);
				}

				// A participant that resolves to no player falls back to team none and empty name
				// and race strings, so the kill UI still shows, for example with a killer that is
				// not a player.
				var killerTeam = killer != null ? killer.team : PunTeams.Team.none;
				var deadTeam = deadPlayer != null ? deadPlayer.team : PunTeams.Team.none;
				var killerUserName = killer != null ? killer.userName : string.Empty;
				var deadUserName = deadPlayer != null ? deadPlayer.userName : string.Empty;
				var killerRacecode = killer != null ? killer.raceData.racecode : string.Empty;
				var deadRacecode = deadPlayer != null ? deadPlayer.raceData.racecode : string.Empty;

				// The killer field is split on ';'. Its first segment picks the display branch
				// below, and for "boss" the second and third segments supply the shown name and
				// the race argument.
				var killerSplit = serverPluginResKillData.data.fight.killer.Split(new char[]
				{
					';'
				});

				switch (killerSplit[0])
				{
					case "boss":
						// For a "boss;<key>;<code>" killer, the name shown is
						// LFMasterData.GetString of the second segment and the third segment is
						// passed as the race code. The string must have at least three segments.
						gameScene.ShowKillUI(killerTeam, LFMasterData.GetString(killerSplit[1]), killerSplit[2], deadTeam, deadUserName,
						              deadRacecode);
						break;
					case "wall":
					// "wall", "bomb" and every other first segment all produce the same
					// player-based kill UI call.
					case "bomb":
						gameScene.ShowKillUI(killerTeam, killerUserName, killerRacecode, deadTeam, deadUserName, deadRacecode);
						break;
					default:
						gameScene.ShowKillUI(killerTeam, killerUserName, killerRacecode, deadTeam, deadUserName, deadRacecode);
						break;
				}
			}

			return;
		}

		// Creates a map item for each non-empty slot. The list index j is passed as the slot
		// index, so empty entries still use up an index. For example, items [empty, X] create X at
		// index 1.
		if (handledCommand == "spawn")
		{
			var serverPluginResItemSpawnData = JsonReader.Deserialize<LFServerPluginResItemSpawnData>((string) content);
			Debug.Log($"Get ServerPlugin SPAWN {content}");
			for (var j = 0; j < serverPluginResItemSpawnData.data.items.Count; j++)
			{
				if (serverPluginResItemSpawnData.data.items[j].isEmpty == 1)
				{
					continue;
				}

				LFMapItemManager.instance.CreateItem((LFMapItem.TYPE) serverPluginResItemSpawnData.data.items[j].type,
				                                     j, serverPluginResItemSpawnData.data.items[j].id);
			}

			return;
		}

		if (handledCommand == "pick")
		{
			var serverPluginResPickItem = JsonReader.Deserialize<LFServerPluginResPickItem>((string) content);
			Debug.Log($"Get ServerPlugin PICK {content}");
			// A reply with no data or no item is logged as an error and ignored.
			if (serverPluginResPickItem == null || serverPluginResPickItem.data == null ||
			    serverPluginResPickItem.data.item == null)
			{
				Debug.LogError("LFGAMEPLUGINCOMMAND.PICK Error :" + (string) content);
				return;
			}

			LFPlayer pickPlayer = null;
			// pickType 0 means playerUuid holds a player uuid. Any other value means it holds a
			// numeric view id, which int.Parse converts and which throws if the text is not an
			// integer.
			if (serverPluginResPickItem.data.item.pickType == 0)
			{
				pickPlayer = LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResPickItem.data.item
				                                                                                        .playerUuid);
			}
			else
			{
				pickPlayer = LFGameManager.Instance.ActorManager.GetPlayer(int.Parse(serverPluginResPickItem.data.item
				                                                                                           .playerUuid));
			}

			// When no picker resolves, the item is still removed locally and its respawn is still
			// registered, so the map stays in step with the server.
			if (!pickPlayer)
			{
				Debug.Log("LFGAMEPLUGINCOMMAND.PICK No Player :" + (string) content);
				LFMapItemManager.instance.RemoveItemByServerUniqueId(serverPluginResPickItem.data.item.currentItemId);
				if (serverPluginResPickItem.data.item.nextCreateTime > 0)
				{
					LFGameManager.Instance.Rule.RegistSpawnItem(serverPluginResPickItem.data.item);
				}

				return;
			}

			// When the item is not known locally, the handler returns before removing anything or
			// registering a respawn.
			var lfMapItem =
				LFMapItemManager.instance.GetItemByServerUniqueID(serverPluginResPickItem.data.item.currentItemId);
			if (lfMapItem == null)
			{
				return;
			}

			// The item's type is read from the local map item before removal. Removing it first
			// would lose the type that these pick handlers need.
			pickPlayer.OnGetItemByServerUinqueId(serverPluginResPickItem.data.item.currentItemId, lfMapItem.itemType);
			// OnGetItemOnlyMe runs only on the client that controls the picking player, for
			// effects meant for that player alone.
			if (pickPlayer.IsProcessIsMine())
			{
				pickPlayer.OnGetItemOnlyMe(lfMapItem.itemType);
			}

			LFMapItemManager.instance.RemoveItemByServerUniqueId(serverPluginResPickItem.data.item.currentItemId);
			// A respawn is registered only when nextCreateTime is above zero. Zero or a negative
			// value means the item does not come back.
			if (serverPluginResPickItem.data.item.nextCreateTime > 0)
			{
				LFGameManager.Instance.Rule.RegistSpawnItem(serverPluginResPickItem.data.item);
			}

			return;
		}

		if (handledCommand == "ruleTime")
		{
			var serverPluginResRuleTime = JsonReader.Deserialize<LFServerPluginResRuleTime>((string) content);
			// Each level of the reply is null-checked before the event id is passed to the rule.
			if (serverPluginResRuleTime != null && serverPluginResRuleTime.data != null &&
			    serverPluginResRuleTime.data.ruletime != null)
			{
				LFGameManager.Instance.Rule.OnTimeEventFromServer(serverPluginResRuleTime.data.ruletime.eventId);
			}

			return;
		}

		// Chapter start and direct end run as coroutines on the story scene. When the current
		// scene is not a LFStoryGameScene, the reply is ignored.
		if (handledCommand == "chapter_start")
		{
			var serverPluginResChapterStart = JsonReader.Deserialize<LFServerPluginResChapterStart>((string) content);
			var storyGameScene = gameScene as LFStoryGameScene;
			if (storyGameScene != null)
			{
				storyGameScene.StartCoroutine(storyGameScene.ChapterStart(serverPluginResChapterStart.data.chapterID));
			}
			return;
		}

		if (handledCommand == "direct_end")
		{
			var serverPluginResDirectEnd = JsonReader.Deserialize<LFServerPluginResDirectEnd>((string) content);
			var storyGameScene = gameScene as LFStoryGameScene;
			if (storyGameScene != null)
			{
				storyGameScene.StartCoroutine(storyGameScene.EndDirect(serverPluginResDirectEnd.data.chapterID));
			}

			return;
		}

		if (handledCommand == "chapter_mission_complete")
		{
			var serverPluginResChapterMissionComplete =
				JsonReader.Deserialize<LFServerPluginResChapterMissionComplete>((string) content);
			// These story commands cast the rule with as and call it right away, so they assume
			// the active rule is a LFStoryRule.
			var storyRule = gameRule as LFStoryRule;
			storyRule.ChapterComplete();
			return;
		}

		if (handledCommand == "chapter_end")
		{
			var serverPluginResChapterEnd = JsonReader.Deserialize<LFServerPluginResChapterEnd>((string) content);
			var storyRule = gameRule as LFStoryRule;
			storyRule.ChapterEnd();
			return;
		}

		if (handledCommand == "trigger_event")
		{
			var serverPluginResTriggerEvent =
				JsonReader.Deserialize<LFServerPluginResTriggerEvent>((string) content);
			var storyRule = gameRule as LFStoryRule;
			storyRule.OnReceiveTriggerEvent(serverPluginResTriggerEvent.data);
			return;
		}

		// The player_game_over command is accepted and ignored.
		if (handledCommand == "player_game_over")
		{
			return;
		}

		// Handles the end-of-game results. It then passes the full result data to the rule and
		// refreshes the wallet.
		if (handledCommand == "gameover")
		{
			var serverPluginResGameOver = JsonReader.Deserialize<LFServerPluginResGameOver>((string) content);
			Debug.Log("LFGAMEPLUGINCOMMAND.GAMEOVER: " + (string) content);
			foreach (var lfserverPluginResResult in serverPluginResGameOver.data.resResultOfGame)
			{
				// Only the local user's result, matched by UserIdx, can set
				// needToShowMissionPopup. Reward entries for every user are only logged.
				if (lfserverPluginResResult.user_idx == LFUserData.Instance.UserInfoV2.UserIdx)
				{
					Debug.Log("mission complete in game : " + lfserverPluginResResult.mission_complete);
					if (lfserverPluginResResult.mission_complete)
					{
						LFGameManager.Instance.needToShowMissionPopup = true;
					}
				}

				foreach (var lfserverPluginResReward in lfserverPluginResResult.rewards)
				{
					Debug.Log(string.Format("{0}//{1}//{2}//{3}", new object[]
					{
						lfserverPluginResReward.badge,
						lfserverPluginResReward.card,
						lfserverPluginResReward.rank,
						lfserverPluginResReward.type
					}));
				}
			}

			LFGameManager.Instance.Rule.OnReceiveUserGameResult(serverPluginResGameOver.data);
			Singleton<LFUserData>.Instance.GetWallet();
			return;
		}

		// The remaining flag and point commands are tested as a chain of negations: try leads to
		// OnGainTeamBattleFlag, cancel to OnCancelGainTeamBattleFlag, keep to OnGetTeamBattleFlag,
		// drop to OnDropTeamBattleFlag, raise_point to team points, and resurrection is only
		// logged.
		if (!(handledCommand == "try"))
		{
			if (!(handledCommand == "cancel"))
			{
				if (!(handledCommand == "keep"))
				{
					if (!(handledCommand == "drop"))
					{
						if (!(handledCommand == "raise_point"))
						{
							if (handledCommand == "resurrection")
							{
								var serverPluginResRevive = JsonReader.Deserialize<LFServerPluginResRevive>((string) content);
								if (serverPluginResRevive != null && serverPluginResRevive.data != null)
								{
									Debug.Log($"Revive User :{serverPluginResRevive.data.uuid}");
								}
							}
						}
						else
						{
							var serverPluginResRaisePoint = JsonReader.Deserialize<LFServerPluginResRaisePoint>((string) content);
							if (serverPluginResRaisePoint != null && serverPluginResRaisePoint.data != null)
							{
								LFGameManager.Instance.Rule.OnSetTeamBattlePoint(serverPluginResRaisePoint.data.ateampoint,
								                                                 serverPluginResRaisePoint.data.bteampoint);
							}
						}
					}
					else
					{
						var serverPluginResFlagOnAction = JsonReader.Deserialize<LFServerPluginResFlagOnAction>((string) content);
						if (serverPluginResFlagOnAction != null && serverPluginResFlagOnAction.data != null)
						{
							var flagPlayer =
								LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResFlagOnAction.data
								                                                                               .playerUuid);
							// A player missing for the uuid is logged as an error, but the rule
							// call below still runs with the lookup result. The other flag
							// branches do the same.
							if (!flagPlayer)
							{
								Debug.LogError($"DROPFLAG Not Find User :{serverPluginResFlagOnAction.data.playerUuid}");
							}

							// The server's 2D positionY becomes world Z, and Y is set to 0. For
							// example, (3, 7) becomes (3, 0, 7).
							var droppos = new Vector3(serverPluginResFlagOnAction.data.positionX, 0f,
							                           serverPluginResFlagOnAction.data.positionY);
							LFGameManager.Instance.Rule.OnDropTeamBattleFlag(flagPlayer, droppos);
						}
					}
				}
				else
				{
					var serverPluginResFlagOnAction = JsonReader.Deserialize<LFServerPluginResFlagOnAction>((string) content);
					if (serverPluginResFlagOnAction != null && serverPluginResFlagOnAction.data != null)
					{
						var flagPlayer =
							LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResFlagOnAction.data
							                                                                                .playerUuid);
						if (!flagPlayer)
						{
							Debug.LogError($"GETFLAG Not Find User :{serverPluginResFlagOnAction.data.playerUuid}");
						}

						LFGameManager.Instance.Rule.OnGetTeamBattleFlag(flagPlayer);
					}
				}
			}
			else
			{
				var serverPluginResFlagOnAction =
					JsonReader.Deserialize<LFServerPluginResFlagOnAction>((string) content);
				if (serverPluginResFlagOnAction != null && serverPluginResFlagOnAction.data != null)
				{
					var flagPlayer =
						LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResFlagOnAction.data
						                                                                               .playerUuid);
					if (!flagPlayer)
					{
						Debug.LogError($"CANCELGETFLAG Not Find User :{serverPluginResFlagOnAction.data.playerUuid}");
					}

					LFGameManager.Instance.Rule.OnCancelGainTeamBattleFlag(flagPlayer);
				}
			}
		}
		else
		{
			var serverPluginResFlagOnAction = JsonReader.Deserialize<LFServerPluginResFlagOnAction>((string) content);
			if (serverPluginResFlagOnAction != null && serverPluginResFlagOnAction.data != null)
			{
				var flagPlayer =
					LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResFlagOnAction.data
					                                                                               .playerUuid);
				if (!flagPlayer)
				{
					Debug.LogError($"TRYGETFLAG Not Find User :{serverPluginResFlagOnAction.data.playerUuid}");
				}

				LFGameManager.Instance.Rule.OnGainTeamBattleFlag(flagPlayer);
			}
		}
	}

	/// <summary>
	/// All plugin requests pass through here. TargetActors is a one-element array whose only entry
	/// is the default zero, and it replaces receiver-group targeting. The in-room check from
	/// SendRaiseEvent still applies.
	/// </summary>
	private void SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID protocolid, object content) {
		RaiseEventOptions option = new RaiseEventOptions() {TargetActors = new int[1]};
		SendRaiseEvent(protocolid, content, true, option);
	}
	
	/// <summary>
	/// Unlike the other plugin requests, this sends the whole serialized request object and not its
	/// options dictionary.
	/// </summary>
	public void SendServerPluginGameReady() {
		LFServerPluginReqData request = new LFServerPluginReqData();
		Debug.Log("Send GameReady");
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_READY, request.SerializeToStr());
	}

	public void SendServerPluginGameOver() {
		LFServerPluginReqData request = new LFServerPluginReqData();
		Debug.Log("Send GameOver");
	}

	/// <summary>
	/// The plugin requests below share one pattern: build a payload object, serialize it with
	/// JsonWriter, put that JSON string into request.options under "data", and raise the options
	/// dictionary itself as the content.
	/// </summary>
	public void SendServerPluginKill
		(string killerTeam, string killerUuid, string deadUuid, int   deadType, string res) {
		LFServerPluginReqData request   = new LFServerPluginReqData();
		LFServerPluginKillData lfserverPluginKillData = new LFServerPluginKillData()
		                                                {
			                                                killerteam = killerTeam, killer = killerUuid,
			                                                dead = deadUuid, type = deadType, resObj = res
		                                                };
		string                 requestJson = JsonWriter.Serialize(lfserverPluginKillData);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_KILLREQUEST, request.options);
		Debug.Log("kill : " + requestJson);
	}

	/// <summary>
	/// itemIdx -1 asks for every slot of the type, while SendServerPluginReqSpawnItem passes one
	/// slot index.
	/// </summary>
	public void SendServerPluginReqSpawnItemAll(string itemType) {
		LFServerPluginReqData    request = new LFServerPluginReqData();
		LFServerPluginSpawnData lfserverPluginSpawnData = new LFServerPluginSpawnData()
		                                         {
			                                         type = itemType,
			                                         itemIdx = -1
		                                         };
		string                requestJson = JsonWriter.Serialize(lfserverPluginSpawnData);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_SPAWN, request.options);
		Debug.Log("spawnAll : " + requestJson);
	}

	public void SendServerPluginReqSpawnItem(string itemType, int idx) {
		LFServerPluginReqData    request = new LFServerPluginReqData();
		LFServerPluginSpawnData lfserverPluginSpawnData = new LFServerPluginSpawnData()
		                                         {
			                                         type = itemType,
			                                         itemIdx = idx
		                                         };
		string                requestJson = JsonWriter.Serialize(lfserverPluginSpawnData);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_SPAWN, request.options);
		Debug.Log("spawn : " + requestJson);
	}

	/// <summary>
	/// The picker id goes out as a decimal string, for example 42 becomes "42", and playertype
	/// travels as picktype.
	/// </summary>
	public void SendServerPluginPickItem(int          pickplayerid, string pickItemId, int playertype) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		string str = pickplayerid.ToString();
		LFServerPluginPickData lfserverPluginPickData = new LFServerPluginPickData()
		                                       {
			                                       itemId = pickItemId,
			                                       pickplayer = str,
			                                       picktype = playertype
		                                       };
		string requestJson = JsonWriter.Serialize(lfserverPluginPickData);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_PICK, request.options);
		Debug.Log("pick : " + requestJson);
	}

	/// <summary>
	/// Sends only an end type, which defaults to 0, with no winner field.
	/// </summary>
	public void SendServerPluginSurvivalGameEnd(int endtype = 0) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginSurvivalGameEnd lfserverPluginSurvivalGameEnd = new LFServerPluginSurvivalGameEnd()
		                                                              {
			                                                              endType = endtype
		                                                              };
		string                  requestJson = JsonWriter.Serialize(lfserverPluginSurvivalGameEnd);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEEND, request.options);
		Debug.LogWarning("SendServerPluginSurvivalGameEnd : " + requestJson);
	}

	/// <summary>
	/// Maps the winning team to a one-letter code: none gives "D", A gives "A", and any other team
	/// gives "B".
	/// </summary>
	public void SendServerPluginTeamBattleEnd(PunTeams.Team team) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginGameEnd lfserverPluginGameEnd = new LFServerPluginGameEnd();
		if (team == PunTeams.Team.none)
		{
			lfserverPluginGameEnd.winner = "D";
		}
		else if (team == PunTeams.Team.A)
		{
			lfserverPluginGameEnd.winner = "A";
		}
		else
		{
			lfserverPluginGameEnd.winner = "B";
		}

		string requestJson = JsonWriter.Serialize(lfserverPluginGameEnd);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEEND, request.options);
		Debug.LogWarning("SendServerPluginTeamBattleEnd : " + requestJson);
	}

	/// <summary>
	/// Uses the same winner mapping as the team battle end, and also sends the endtype argument as
	/// endType.
	/// </summary>
	public void SendServerPluginSquadEnd(PunTeams.Team team, int endtype = 0) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginGameEnd lfserverPluginGameEnd = new LFServerPluginGameEnd();
		lfserverPluginGameEnd.endType = 0;
		if (team == PunTeams.Team.none)
		{
			lfserverPluginGameEnd.winner = "D";
		}
		else if (team == PunTeams.Team.A)
		{
			lfserverPluginGameEnd.winner = "A";
		}
		else
		{
			lfserverPluginGameEnd.winner = "B";
		}

		lfserverPluginGameEnd.endType = endtype;
		string requestJson = JsonWriter.Serialize(lfserverPluginGameEnd);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEEND, request.options);
		Debug.LogWarning("SendServerPluginSquadEnd : " + requestJson);
	}

	/// <summary>
	/// WIN gives winner "U" with endType 0, TIMEOVER gives "T" with endType 1, and any other result
	/// gives "B" with endType 0. The episode code and difficulty come from LFMatchMakingManager,
	/// with difficulty sent as a string.
	/// </summary>
	public void SendServerPluginStoryGameEnd(LFGameRule.RESULT result) {
		string winner = "B";
		int endType = 0;
		if (result == LFGameRule.RESULT.WIN)
		{
			winner = "U";
		}
		else if (result == LFGameRule.RESULT.TIMEOVER)
		{
			winner = "T";
			endType = 1;
		}
		else
		{
			winner = "B";
		}

		LFServerPluginReqData request  = new LFServerPluginReqData();
		var                   gameEndData = new LFServerPluginGameEnd()
		                           {
			                           endType = endType,
			                           winner = winner,
			                           EpisodeCode = Singleton<LFMatchMakingManager>.Instance.episodeCode,
			                           Difficulty = Singleton<LFMatchMakingManager>.Instance.episodeDifficulty.ToString()
		                           };
		string                requestJson = JsonWriter.Serialize(gameEndData);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEEND, request.options);
		Debug.LogWarning("SendServerPluginStoryGameEnd : " + requestJson);
	}

	public void SendServerPluginRuleTimeEvent(int   eventId, object[] parameters) {
		Debug.Log("SendServerPluginRuleTimeEvent : " + eventId);
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginReqTimeEvent lfserverPluginReqTimeEvent = new LFServerPluginReqTimeEvent();
		lfserverPluginReqTimeEvent.eventId = eventId;
		// Each parameter is unboxed to int, so every element must be a boxed int. For example, {3,
		// 5} becomes [3, 5]. An empty array sends a single 0, so param is never empty. A null
		// array throws on Length.
		if (parameters.Length > 0)
		{
			lfserverPluginReqTimeEvent.param = new int[parameters.Length];
			for (int i = 0; i < parameters.Length; i++)
			{
				lfserverPluginReqTimeEvent.param[i] = (int) parameters[i];
			}
		}
		else
		{
			lfserverPluginReqTimeEvent.param = new int[1];
		}

		// servertime is always sent as 0.
		lfserverPluginReqTimeEvent.servertime = 0L;
		string requestJson = JsonWriter.Serialize(lfserverPluginReqTimeEvent);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_RULE_TIMEEVENT, request.options);
	}

	/// <summary>
	/// posx and posy are sent as the flag's 2D position. The drop reply maps them back onto world X
	/// and Z.
	/// </summary>
	public void SendServerPluginActionOnFlag(string aplayeruuid, int actiontype, float posx, float posy) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginActionOnFlagData lfserverPluginActionOnFlagData = new LFServerPluginActionOnFlagData()
		                                                       {
			                                                       playerId = aplayeruuid, action = actiontype,
			                                                       positionX = posx, positionY = posy
		                                                       };
		string requestJson = JsonWriter.Serialize(lfserverPluginActionOnFlagData);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_ACTIONONFLAG, request.options);
		Debug.LogWarning("actionOnFlag : " + requestJson);
	}

	/// <summary>
	/// The story chapter requests below all identify the player by uuid together with the chapter
	/// id and code. Each one sends to its own plugin protocol id, and each logs only the chapter
	/// code.
	/// </summary>
	public void SendServerPluginChapterReady(string uuid, int chapterID, string chapterCode) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginReqChapterReady lfserverPluginReqChapterReady = new LFServerPluginReqChapterReady()
		                                                     {
			                                                     playerUuid = uuid,
			                                                     chapterID = chapterID,
			                                                     chapterCode = chapterCode
		                                                     };
		string requestJson = JsonWriter.Serialize(lfserverPluginReqChapterReady);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_CHAPTERREADY, request.options);
		Debug.LogWarning("SendServerPluginChapterReady : " + chapterCode);
	}

	public void        SendServerPluginDirectEnd(
		string uuid, int chapterID, string chapterCode, int   directID) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginReqDirectEnd lfserverPluginReqDirectEnd = new LFServerPluginReqDirectEnd()
		                                                        {
			                                                        playerUuid = uuid, chapterID = chapterID,
			                                                        chapterCode = chapterCode, directID = directID
		                                                        };
		string requestJson = JsonWriter.Serialize(lfserverPluginReqDirectEnd);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_DIRECTEND, request.options);
		Debug.LogWarning("SendServerPluginDirectEnd : " + chapterCode);
	}

	public void      SendServerPluginChapterMissionComplete(
		string uuid, int chapterID, string chapterCode) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginReqChapterMissionComplete lfserverPluginReqChapterMissionComplete =
			new LFServerPluginReqChapterMissionComplete()
			{
				playerUuid = uuid, chapterID = chapterID, chapterCode = chapterCode
			};
		string requestJson = JsonWriter.Serialize(lfserverPluginReqChapterMissionComplete);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_CHAPTERMISSIONCOMPLETE, request.options);
		Debug.LogWarning("SendServerPluginChapterMissionComplete : " + chapterCode);
	}

	public void       SendServerPluginTriggerEvent(
		string uuid, int chapterID, string chapterCode, string triggerKey, string eventParam1 = null,
		string                                               eventParam2 = null) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginReqTriggerEvent lfserverPluginReqTriggerEvent = new LFServerPluginReqTriggerEvent()
		                                                     {
			                                                     playerUuid = uuid, chapterID = chapterID,
			                                                     chapterCode = chapterCode, triggerKey = triggerKey,
			                                                     eventParam1 = eventParam1, eventParam2 = eventParam2
		                                                     };
		string requestJson = JsonWriter.Serialize(lfserverPluginReqTriggerEvent);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_TRIGGEREVENT, request.options);
		Debug.LogWarning("SendServerPluginTriggerEvent : " + chapterCode);
	}

	public void SendServerPluginChapterEnd(string uuid, int chapterID, string chapterCode) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginReqChapterEnd lfserverPluginReqChapterEnd = new LFServerPluginReqChapterEnd()
		                                                 {
			                                                 playerUuid = uuid,
			                                                 chapterID = chapterID,
			                                                 chapterCode = chapterCode
		                                                 };
		string requestJson = JsonWriter.Serialize(lfserverPluginReqChapterEnd);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_CHAPTEREND, request.options);
		Debug.LogWarning("SendServerPluginChapterEnd : " + chapterCode);
	}

	public void SendServerPluginStoryGameOver(
		string uuid, int chapterID, string chapterCode) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginReqStoryGameOver      lfserverPluginReqStoryGameOver = new LFServerPluginReqStoryGameOver()
		                                                                     {
			                                                                     playerUuid = uuid,
			                                                                     chapterID = chapterID,
			                                                                     chapterCode = chapterCode
		                                                                     };
		string                              requestJson                             = JsonWriter.Serialize(lfserverPluginReqStoryGameOver);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEOVER, request.options);
		Debug.LogWarning("SendServerPluginGameOver : " + chapterCode);
	}

	/// <summary>
	/// The target player uuid, mode and point are sent unchanged. The handler for "raise_point"
	/// replies is the one that applies team points.
	/// </summary>
	public void SendServerPluginRaiseTeamPoint(
		string targetplayeruuid, int gamemode, int teampoint) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginTeamPoint             lfserverPluginTeamPoint = new LFServerPluginTeamPoint()
		                                                              {
			                                                              playerId = targetplayeruuid, mode = gamemode,
			                                                              point = teampoint
		                                                              };
		string                              requestJson                      = JsonWriter.Serialize(lfserverPluginTeamPoint);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_RAISE_TEAMPOINT, request.options);
		Debug.LogWarning("RaiseTeamPoint : " + requestJson);
	}

	public void SendServerPluginRaiseSuddenPoint(int    teampoint) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		// The mode is fixed at 2 here. Only the point value comes from the caller.
		LFServerPluginSuddenTeamPoint suddenTeamPoint = new LFServerPluginSuddenTeamPoint()
		                                             { mode = 2, point = teampoint };
		string requestJson = JsonWriter.Serialize(suddenTeamPoint);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_RAISE_SUDDENPOINT, request.options);
		Debug.LogWarning("RaiseSuddenPoint : " + requestJson);
	}
	
	/// <summary>
	/// Sends only the uuid. The "resurrection" reply is only logged by OnNetworkEventServerPlugIng.
	/// </summary>
	public void SendServerPluginRevive(string reviveUuid) {
		LFServerPluginReqData request = new LFServerPluginReqData();
		LFServerPluginReviveReq reviveReq = new LFServerPluginReviveReq()
		                                           {
			                                           uuid = reviveUuid
		                                           };
		string requestJson = JsonWriter.Serialize(reviveReq);
		request.options.Add("data", requestJson);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_REVIVE, request.options);
		Debug.Log("revive : " + requestJson);
	}
}
