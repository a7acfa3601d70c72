using System;
using UnityEngine;
using UnityEngine.UI;
using JsonFx.Json;
using socket.io;

public class LFNetworkManager : Singleton<LFNetworkManager> {
	
	public int                           myNetworkSlotIndex = 0;
	public int                           networkPlayerCount = 0;
	public void                          SendStartGame(int    mode)    {
		LFLobby_StartGame a = LFLobby_StartGame.Create(mode);
		RaiseEventOptions b = new RaiseEventOptions()
		                      {
			                      Receivers = ReceiverGroup.All
		                      };
		PhotonNetwork.RaiseEvent(1, a.SerializeToStr(), true, b);
	}

	public void SendReadyLobby()                                                {
		Debug.LogWarning("SendReadyLobby");
		SendRaiseEvent(LFGAMEPROTOCOLID.SERVER_PLUGIN_LOBBY_READY, string.Empty, true, null);
	}

	public void SendLobbyEIcon(int          viewid, int type)                 {
		SendRaiseEvent(LFGAMEPROTOCOLID.LOBBY_EICON, LFLobby_EIcon.Create(viewid, type).SerializeToStr(), true,
		               null);
	}

	public void SendLobbyUserStatus(int     playerid, int status)               {
		RaiseEventOptions a = new RaiseEventOptions()
		                      {
			                      Receivers = ReceiverGroup.All
		                      };
		SendRaiseEvent(LFGAMEPROTOCOLID.LOBBY_USER_STATUS, LFLobby_UserStatus.Create(playerid, status).SerializeToStr(),
		               true, a);
	}

	public void SendLobbyUserChangeCharacter(int playerid, string raceCode)    {
		RaiseEventOptions a = new RaiseEventOptions()
		                      {
			                      Receivers = ReceiverGroup.All
		                      };
		SendRaiseEvent(LFGAMEPROTOCOLID.LOBBY_USER_CHAR_CHANGE,
		               LFLobby_UserCharacterChange.Create(playerid, raceCode).SerializeToStr(), true, a);
	}

	public void           OnEnterLobby(GameObject eventreceiver)                {  }
	public void           OnLeaveLobby()                                        {  }
	public void           OnNetworkEventLobby(byte            eventcode, object content, int senderid) { }
	public void           OnEnterGame(GameObject eventreceiver)                 {  }
	public void           OnLeaveGame()                                         {  }

	public void OnNetworkEventRule(byte eventcode, object content, int senderid) {
		if (eventcode < 100 || eventcode >= 150)
		{
			return;
		}

		string a = (string) content;
		LFGameManager.Instance.OnGameNetworkEvent((LFGAMEPROTOCOLID) eventcode, a, senderid);
	}

	public void OnPhotonJoinRoomFailed(object[] codeAndMsg) {
		Debug.LogWarning("OnPhotonJoinRoomFailed PhotonServer : " + codeAndMsg);
		LFGameManager.Instance.pauseGame = true;
		string str = LFMasterData.Format("Alertpopup_bt_ng6");
		LFCommonPopup.MessageBox(str, LFCommonPopup.TYPE.OK,
		                         delegate(LFCommonPopup.RESULT              result)
		                         {
			                         UnityEngine.SceneManagement.SceneManager.LoadScene("StartScene");
			                         MonoSingleton<LFSocketManager>.Instance.CloseSocket();
			                         LFGameManager.Instance.isLogout = true;
		                         });
	}
	
	public void OnConnectionFail(DisconnectCause         cause) {
		Debug.LogWarning("OnConnectionFail PhotonServer : " + cause);
		LFGameManager.Instance.pauseGame = true;
		string str = LFMasterData.Format("Alertpopup_neterror1");
		LFCommonPopup.MessageBox(str, LFCommonPopup.TYPE.OK,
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

	public void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) {
		LFGameManager.Instance.OnPhotonPlayerDisconnected(otherPlayer);
	}
	
	public void OnMasterClientSwitched(PhotonPlayer      newMasterClient) {
		LFGameManager.Instance.OnMasterClientSwitched(newMasterClient);
	}

	public void OnNetworkEventGame(byte eventcode, object content, int senderid) {
		switch ((LFGAMEPROTOCOLID) eventcode)
		{
			case LFGAMEPROTOCOLID.DIE:
			{
				int a = (int) content;
				LFPlayer b = LFGameManager.Instance.ActorManager.GetPlayer(a);
				if (b != null)
				{
					b.OnDie();
				}

				break;
			}
			case LFGAMEPROTOCOLID.REVIVE:
			{
				int c = (int) content;
				LFPlayer d = LFGameManager.Instance.ActorManager.GetPlayer(c);
				if (d != null)
				{
					d.OnRevive();
				}

				break;
			}
			case LFGAMEPROTOCOLID.GOT_ITEM:
			{
				LFGame_GotItem c = Util.DeserializeFromStr<LFGame_GotItem>(content.ToString());
				LFPlayer       g = LFGameManager.Instance.ActorManager.GetPlayer(c.playerid);
				if (g != null)
				{
					g.OnGetItem(c.itemViewId, (LFMapItem.TYPE) c.itemType);
				}

				break;
			}
			case LFGAMEPROTOCOLID.ATTACK_PLAYER_ANGLE:
			{
				LFGame_AttackPlayer c = Util.DeserializeFromStr<LFGame_AttackPlayer>(content.ToString());
				LFActor             h = LFGameManager.Instance.ActorManager.GetPlayer(c.viewId);
				if (h != null)
				{
					h.OnComboFire(c.combo, c.angle);
					h.View.OnAttack();
				}

				break;
			}
			case LFGAMEPROTOCOLID.CHANGED_PLAYER_HP:
			{
				LFGame_ChangedPlayerHp c = Util.DeserializeFromStr<LFGame_ChangedPlayerHp>(content.ToString());
				LFActor                i = LFGameManager.Instance.ActorManager.GetActor(c.viewId);
				if (i != null)
				{
					i.SetHp(c.hp);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_DAMAGE:
			{
				LFGame_PlayerDamage c = Util.DeserializeFromStr<LFGame_PlayerDamage>(content.ToString());
				LFActor             j = LFGameManager.Instance.ActorManager.GetActor(c.viewId);
				LFActor             k = LFGameManager.Instance.ActorManager.GetActor(c.attackerId);
				if ((bool) j && (bool) k)
				{
					j.OnDamage(k, c.damage, c.cri, c.avo, c.dash);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_HEAL:
			{
				LFGame_PlayerHeal c = Util.DeserializeFromStr<LFGame_PlayerHeal>(content.ToString());
				LFActor           l = LFGameManager.Instance.ActorManager.GetActor(c.viewId);
				LFActor           m = LFGameManager.Instance.ActorManager.GetActor(c.attackerId);
				if ((bool) l)
				{
					l.OnHealing(c.damage, m);
				}

				break;
			}
			case LFGAMEPROTOCOLID.NONPLAYER_DAMAGE:
			{
				LFGame_NonPlayerDamage c = Util.DeserializeFromStr<LFGame_NonPlayerDamage>(content.ToString());
				LFActor                n = LFGameManager.Instance.ActorManager.GetActor(c.viewId);
				if ((bool) n)
				{
					n.OnDamageNonPlayer((NONPLAYERDAMAGETYPE) c.type, c.damage);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_CHANGE_STATUS:
			{
				LFGame_PlayerChangeStatus c = Util.DeserializeFromStr<LFGame_PlayerChangeStatus>(content.ToString());
				LFActor                   o = LFGameManager.Instance.ActorManager.GetActor(c.viewid);
				if (o != null)
				{
					Debug.Log("PLAYER_CHANGE_STATUS :" + (PlayerStatus) c.changestatus + ":" + o.name);
					o.statusEffectManager.SetPlayerStatus((PlayerStatus) c.changestatus, 1f);
				}

				break;
			}
			case LFGAMEPROTOCOLID.EFFECT_FINISH:
			{
				LFGame_EffectFinish c = Util.DeserializeFromStr<LFGame_EffectFinish>(content.ToString());
				PhotonView          p = PhotonView.Find(c.viewId);
				if (!p)
				{
					break;
				}

				LFBulletDestorier q = p.GetComponent<LFBulletDestorier>();
				if ((bool) q)
				{
					q.BulletFinish();
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_CC:
			{
				LFGame_PlayerCC c = Util.DeserializeFromStr<LFGame_PlayerCC>(content.ToString());
				LFActor         r = LFGameManager.Instance.ActorManager.GetActor(c.targetViewId);
				if (r != null)
				{
					r.OnProcessCC((PlayerStatus) Enum.Parse(typeof(PlayerStatus), c.cc), c.param1);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_OPT:
			{
				LFGame_PlayerOPT c = Util.DeserializeFromStr<LFGame_PlayerOPT>(content.ToString());
				LFActor          s = LFGameManager.Instance.ActorManager.GetActor(c.viewId);
				if (s != null)
				{
					s.OnProcessOpt(c.opt);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_ROT:
			{
				LFGame_PlayerRot c = Util.DeserializeFromStr<LFGame_PlayerRot>(content.ToString());
				LFActor          u = LFGameManager.Instance.ActorManager.GetActor(c.viewId);
				if (u != null)
				{
					u.OnFireWeapon(c.combo, c.angle);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_EFFECT:
			{
				LFGame_PlayerEffect c = Util.DeserializeFromStr<LFGame_PlayerEffect>(content.ToString());
				LFActor             v = LFGameManager.Instance.ActorManager.GetActor(c.viewId);
				if ((bool) v)
				{
					if (c.isAdd)
					{
						v.statusEffectManager.GetEffect((PlayerEffect) c.effectType, c.duration);
					}
					else
					{
						v.statusEffectManager.RemoveEffect((PlayerEffect) c.effectType);
					}
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_SETEFFECT:
			{
				LFGame_SetPlayerEffect c = Util.DeserializeFromStr<LFGame_SetPlayerEffect>(content.ToString());
				LFActor                x = LFGameManager.Instance.ActorManager.GetActor(c.targetId);
				if ((bool) x)
				{
					x.statusEffectManager.GetEffect((PlayerEffect) c.effectType, 2f);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_ON_USE_SKILL:
			{
				LFGame_OnUseSkill c = Util.DeserializeFromStr<LFGame_OnUseSkill>(content.ToString());
				LFPlayer          y = LFGameManager.Instance.ActorManager.GetPlayer(c.viewId);
				LFActor           z = LFGameManager.Instance.ActorManager.GetPlayer(c.targetviewId);
				if (y != null)
				{
					y.View.OnSkillUse(0);
					y.skill.OnUseSkill(z);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_PUSH:
			{
				LFGame_PlayerPush c  = Util.DeserializeFromStr<LFGame_PlayerPush>(content.ToString());
				LFPlayer          aa = LFGameManager.Instance.ActorManager.GetPlayer(c.viewId);
				LFPlayer          ab = LFGameManager.Instance.ActorManager.GetPlayer(c.targetviewId);
				if (ab != null)
				{
					ab.OnPlayerPush(aa, c.pushangle);
				}

				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_FORCEIDLE:
			{
				LFGame_PlayerForceIdle c  = Util.DeserializeFromStr<LFGame_PlayerForceIdle>(content.ToString());
				LFActor                ac = LFGameManager.Instance.ActorManager.GetActor(c.viewId);
				if (ac != null)
				{
					ac.GetView<LFActor3DView>().RealForceIdle();
				}
				Debug.Log(ac);
				break;
			}
			case LFGAMEPROTOCOLID.CREATE_TRAP:
			{
				LFGame_CreateTrap c = Util.DeserializeFromStr<LFGame_CreateTrap>(content.ToString());
				LFTrapManager.instance.OnCreateTrap(c.ownerviewid, c.createCount);
				break;
			}
			case LFGAMEPROTOCOLID.REMOVE_TRAP:
			{
				LFGame_RemoveTrap c = Util.DeserializeFromStr<LFGame_RemoveTrap>(content.ToString());
				LFTrapManager.instance.OnRemoveTrap(c.trapViewId);
				break;
			}
			case LFGAMEPROTOCOLID.PLAYER_KILL_BONUS:
			{
				LFGame_PlayerKillBonus c  = Util.DeserializeFromStr<LFGame_PlayerKillBonus>(content.ToString());
				LFPlayer               ad = LFGameManager.Instance.ActorManager.GetPlayer(c.KillerViewId);
				LFPlayer               ae = LFGameManager.Instance.ActorManager.GetPlayer(c.killedViewId);
				if (ad != null)
				{
					ad.GetView<LFActor3DView>().ShowKill();
					ad.IncreaseHp((int) (ad.MaxHp * LFGameManager.Instance.Rule.killBonusRate));
					ad.AddKillCount();
				}

				break;
			}
		}
	}
	
	public static void SendRaiseEvent(LFGAMEPROTOCOLID         protocolid, object       content, bool reliable = true,  RaiseEventOptions option = null) {
		if (!PhotonNetwork.inRoom) {
			return;
		}
		PhotonNetwork.RaiseEvent((byte) protocolid, content, reliable, option);
	}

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
		LFGame_Rule_GameTimeEvent a = new LFGame_Rule_GameTimeEvent() {timeevent = value};
		SendRaiseEvent(LFGAMEPROTOCOLID.RULE_GAMETIMEEVENT, a.SerializeToStr(), true, null);
	}

	public void SendDieMessage(int          viewId)           {
		SendRaiseEvent(LFGAMEPROTOCOLID.DIE, viewId, true, (RaiseEventOptions) null);
	}

	public void SendReviveMessage(int                   viewId)                                          {
		SendRaiseEvent(LFGAMEPROTOCOLID.REVIVE, viewId, true, (RaiseEventOptions) null);
	}

	public void SendGotItem(int                         targetid, int itemViewId, LFMapItem.TYPE type)   {
		LFGame_GotItem a =
			new LFGame_GotItem() {playerid = targetid, itemViewId = itemViewId, itemType = (int) type};
		SendRaiseEvent(LFGAMEPROTOCOLID.GOT_ITEM, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendGainTeamBattleFlagPlayer(int        gainplayerid, bool isgain)                       {
		LFGame_TeamBattleGainFlagPlayer a = new LFGame_TeamBattleGainFlagPlayer()
			                                    {GainPlayerID = gainplayerid, isGain = isgain};
		if (PhotonNetwork.isMasterClient)
		{
			SendRaiseEvent(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GAINFLAGPLAYER, a.SerializeToStr(), true,
			               (RaiseEventOptions) null);
		}
		else
		{
			SendRaiseEventToMaster(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GAINFLAGPLAYER, a.SerializeToStr(), true,
			                       (RaiseEventOptions) null);
		}
	}

	public void               SendGetTeamBattleFlag(int         getplayerid) {
		LFGame_TeamBattleGetFlag a = new LFGame_TeamBattleGetFlag() {GetPlayerID = getplayerid};
		if (PhotonNetwork.isMasterClient)
		{
			SendRaiseEvent(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GETFLAG, a.SerializeToStr(), true,
			               (RaiseEventOptions) null);
		}
		else
		{
			SendRaiseEventToMaster(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GETFLAG, a.SerializeToStr(), true,
			                       (RaiseEventOptions) null);
		}
	}

	public void SendDropTeamBattleFlag(int dropplayerid, Vector3           droppos) {
		LFGame_TeamBattleDropFlag a = new LFGame_TeamBattleDropFlag()
			                              {DropPlayerID = dropplayerid, DropPosition = droppos};
		if (PhotonNetwork.isMasterClient)
		{
			SendRaiseEvent(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_DROPFLAG, a.SerializeToStr(), true,
			               (RaiseEventOptions) null);
		}
		else
		{
			SendRaiseEventToMaster(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_DROPFLAG, a.SerializeToStr(), true,
			                       (RaiseEventOptions) null);
		}
	}

	public void SendGainTeamBattlePoint(int playerid, PunTeams.Team team, float gain, float total) {
		LFGame_TeamBattleGainPoint a =
			new LFGame_TeamBattleGainPoint()
				{gainPlayerID = playerid, gainTeam = team, gainPoint = gain, totalPoint = total};
		SendRaiseEvent(LFGAMEPROTOCOLID.RULE_TEAMBATTLE_GAINPOINT, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendPlayerAttackAngle(int playerViewId, float attackAngle, int attackCombo, int attackDamage)  {
		LFGame_AttackPlayer a = new LFGame_AttackPlayer()
		                        {
			                        viewId = playerViewId, angle = attackAngle, combo = attackCombo,
			                        damage = attackDamage
		                        };
		SendRaiseEvent(LFGAMEPROTOCOLID.ATTACK_PLAYER_ANGLE, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendChangedPlayerHp(int playerViewId, int changedHp, int                changedshieldhp) {
		LFGame_ChangedPlayerHp a = new LFGame_ChangedPlayerHp()
		                           {viewId = playerViewId, hp = changedHp, shieldhp = changedshieldhp};
		SendRaiseEvent(LFGAMEPROTOCOLID.CHANGED_PLAYER_HP, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendNonPlayerDamage(int damageType, int  playerViewId, int playerDamage) {
		LFGame_NonPlayerDamage a = new LFGame_NonPlayerDamage()
		                           {type = damageType, viewId = playerViewId, damage = playerDamage};
		SendRaiseEvent(LFGAMEPROTOCOLID.NONPLAYER_DAMAGE, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendPlayerDamage(int    playerViewId, int attackerViewId, int  playerDamage, bool isCritical, bool isAvoid,         bool isDashAttack) {
		LFGame_PlayerDamage a = new LFGame_PlayerDamage()
		                        {
			                        viewId = playerViewId, damage = playerDamage, cri = isCritical,
			                        attackerId = attackerViewId, avo = isAvoid, dash = isDashAttack
		                        };
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_DAMAGE, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendPlayerHeal(int      playerViewId, int healerViewId, int  healValue) {
		LFGame_PlayerHeal a = new LFGame_PlayerHeal()
		                      {viewId = playerViewId, damage = healValue, attackerId = healerViewId};
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_HEAL, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendPlayerChangeStatus(int                       playerViewId, PlayerStatus status) {
		LFGame_PlayerChangeStatus a = new LFGame_PlayerChangeStatus()
		                              {
			                              viewid = playerViewId, changestatus = (byte) status
		                              };
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_CHANGE_STATUS, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendEffectFinish(int     effectViewId) {
		LFGame_EffectFinish a = new LFGame_EffectFinish() {viewId = effectViewId};
		SendRaiseEvent(LFGAMEPROTOCOLID.EFFECT_FINISH, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendPlayerCC(int playerViewId, int destViewId, string ccName, float param) {
		LFGame_PlayerCC a = new LFGame_PlayerCC()
		                    {viewId = playerViewId, targetViewId = destViewId, cc = ccName, param1 = param};
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_CC, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendPlayerOPT(int playerViewId, string destopt) {
		LFGame_PlayerOPT a = new LFGame_PlayerOPT() {viewId = playerViewId, opt = destopt};
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_OPT, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendChangeBlockHP(int   blockid, int hp, int   damage = 1) {
		SendRaiseEvent(LFGAMEPROTOCOLID.CHANGE_BLOCK_HP, LFGame_ChangeBlockHP.Create(blockid, hp, damage).SerializeToStr(),
		               true, (RaiseEventOptions) null);
	}

	public void SendReviveBlock(int     blockid) {
		SendRaiseEvent(LFGAMEPROTOCOLID.REVIVE_BLOCK, LFGame_ReviveBlock.Create(blockid).SerializeToStr(), true,
		               (RaiseEventOptions) null);
	}

	public void SendDisableBlock(int    blockid) {
		SendRaiseEvent(LFGAMEPROTOCOLID.DISABLE_BLOCK, LFGame_DisableBlock.Create(blockid).SerializeToStr(), true,
		               (RaiseEventOptions) null);
	}

	public void SendPlayerShootRotation(int                playerViewId, int    combo, float angle) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_ROT, LFGame_PlayerRot.Create(playerViewId, combo, angle).SerializeToStr(),
		               true, (RaiseEventOptions) null);
	}

	public void SendPlayerEffectChanged(int                       playerViewId, PlayerEffect effect, bool isAdd, float duration) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_EFFECT,
		               LFGame_PlayerEffect.Create(playerViewId, (byte) effect, isAdd, duration).SerializeToStr(), true,
		               (RaiseEventOptions) null);
	}

	public void SendSetPlayerEffect(int                 playerViewId, int    targetViewId, PlayerEffect effect, float duration) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_SETEFFECT,
		               LFGame_SetPlayerEffect.Create(playerViewId, targetViewId, (byte) effect, duration)
		                                     .SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendPlayerOnUseSkill(int playerViewId,     int targetViewId = -1) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_ON_USE_SKILL,
		               LFGame_OnUseSkill.Create(playerViewId, targetViewId).SerializeToStr(), true,
		               (RaiseEventOptions) null);
	}

	public void SendPlayerPush(int      playerViewId,     int targetViewId, float angle) {
		RaiseEventOptions a = new RaiseEventOptions();
		a.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_PUSH, LFGame_PlayerPush.Create(playerViewId, targetViewId, angle).SerializeToStr(),
		               true, a);
	}

	public void SendPlayerforceIdle(int playerViewId) {
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_FORCEIDLE,
		               new LFGame_PlayerForceIdle() {viewId = playerViewId}.SerializeToStr(), true,
		               ((RaiseEventOptions) null));
	}

	public void SendCreateTrap(int                      count, int    ownerid) {
		LFGame_CreateTrap a = new LFGame_CreateTrap() {ownerviewid = ownerid, createCount = count};
		SendRaiseEventToMaster(LFGAMEPROTOCOLID.CREATE_TRAP, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendRemoveTrap(int                      viewid) {
		LFGame_RemoveTrap a = new LFGame_RemoveTrap() {trapViewId = viewid};
		SendRaiseEventToMaster(LFGAMEPROTOCOLID.REMOVE_TRAP, a.SerializeToStr(), true, (RaiseEventOptions) null);
	}

	public void SendGameFinish(PunTeams.Team winTeam) {
		SendRaiseEvent(LFGAMEPROTOCOLID.GAME_FINISH, LFGame_Finish.Create((byte) winTeam).SerializeToStr(), true,
		               (RaiseEventOptions) null);
	}

	public void SendKillBonus(int                       killerViewId, int    targetViewId) {
		RaiseEventOptions a = new RaiseEventOptions();
		a.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.PLAYER_KILL_BONUS,
		               new LFGame_PlayerKillBonus() {KillerViewId = killerViewId, killedViewId = targetViewId}
		                     .SerializeToStr(), true, a);
	}

	public void SendBossChangePhase(string phase) {
		SendRaiseEvent(LFGAMEPROTOCOLID.BOSS_CHANGEPHASE, LFGame_BossChangePhase.Create(phase).SerializeToStr(), true,
		               (RaiseEventOptions) null);
	}

	public void SendTeamBattleGameEnd(PunTeams.Team winteam) {
		if (!PhotonNetwork.isMasterClient) return;
	}

	public void SendStoryGameEnd(bool   iswin) {
		if (PhotonNetwork.isMasterClient is false) return;
	}

	public void SendMovieSkip(int                            photonplayerid) {
		RaiseEventOptions a = new RaiseEventOptions();
		a.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.MOVIE_SKIP, new LFGame_MovieSkip() {playerID = photonplayerid}.SerializeToStr(),
		               true, a);
	}

	public void SendTriggerEvent(
		int            eventid,     string triggerkey, int    targetviewid,         string param1 = "",
		string param2 = "") {
		RaiseEventOptions a = new RaiseEventOptions();
		a.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.TRIGGER_EVENT,
		               LFGame_TriggerEvent.Create(eventid, triggerkey, targetviewid, param1, param2).SerializeToStr(),
		               true, a);
	}

	public void SendDirectEndReady(int    photonplayerid) {
		RaiseEventOptions a = new RaiseEventOptions();
		a.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.DIRECTEND_READY,
		               new LFGame_Story_DirectEndReady() {playerID = photonplayerid}.SerializeToStr(), true, a);
	}

	public void SendPortalIn(int  photonplayerid, int portalID, int chapterID) {
		RaiseEventOptions a = new RaiseEventOptions();
		a.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.PORTAL_IN,
		               new LFGame_Story_Portal() {playerID = photonplayerid, portalID = portalID, chapterID = chapterID}
		                     .SerializeToStr(), true, a);
	}
	
	public void SendPortalOut(int photonplayerid, int portalID, int chapterID) {
		RaiseEventOptions a = new RaiseEventOptions();
		a.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.PORTAL_OUT,
		               new LFGame_Story_Portal() {playerID = photonplayerid, portalID = portalID, chapterID = chapterID}
		                     .SerializeToStr(), true, a);
	}

	public void SendNetworkTest(string msg) {
		SendRaiseEvent(LFGAMEPROTOCOLID.NETWORK_TEST, msg, true, (RaiseEventOptions) null);
	}

	public void SendSleepModeActive(int photonplayerid, int playerviewid, bool isactive) {
		RaiseEventOptions a = new RaiseEventOptions();
		a.Receivers = ReceiverGroup.All;
		SendRaiseEvent(LFGAMEPROTOCOLID.SLEEPMODE_ACTIVE,
		               new LFGame_SleepModeActive()
			               {playerID = photonplayerid, playerViewID = playerviewid, isActive = isactive}.SerializeToStr(),
		               true, a);
	}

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

	public LFServerPluginResHeader<T> DeserializeToPluginHeader<T>(string str) where T : LFServerPluginResDataBase, new() {
		return Util.DeserializeFromStr<LFServerPluginResHeader<T>>(str);
	}

	public T DeserializeToPluginData<T>(string str) where T : LFServerPluginResDataBase, new() {
		LFServerPluginResHeader<T> a = DeserializeToPluginHeader<T>(str);
		return a.data;
	}

	public string SerializeFromPluginData<T>(LFServerPluginResHeader<T> obj) where T : LFServerPluginResDataBase, new() {
		return Util.SerializeToStr(obj);
	}

	public void OnNetworkEventServerPlugIng(byte eventcode, object content, int senderid) {
		if (eventcode != 150)
		{
			return;
		}

		string str = (string) content;
		LFServerPluginResHeader<LFServerPluginResDataBase> a = DeserializeToPluginHeader<LFServerPluginResDataBase>(str);
		Debug.LogWarning("Get ServerPlugin Event : " + a.command + ":" + content);
		LFGameScene a2 = LFGameManager.Instance.uiScene as LFGameScene;
		var gameRule = LFGameManager.Instance.Rule;
		string handledCommand = a.command;

		if (handledCommand == "ready")
		{
			var serverPlayerDataReady = JsonReader.Deserialize<LFServerPlayerDataReady>((string) content);
			Debug.Log($"Get ServerPlugin Ready{content}");
			return;
		}

		if (handledCommand == "start")
		{
			var serverPluginResDataStart = JsonReader.Deserialize<LFServerPluginResDataStart>((string) content);
			Debug.Log($"Get ServerPlugin Start{(string) content}");
			LFGameManager.Instance.GameReadyGo();
			return;
		}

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

		if (handledCommand == "kill")
		{
			var serverPluginResKillData = JsonReader.Deserialize<LFServerPluginResKillData>((string) content);
			Debug.Log($"Get ServerPlugin Kill {content}");
			if (LFGameManager.Instance.gameMode == LFGameManager.GameMode.Squad)
			{
				LFGameManager.Instance.Rule.OnSetTeamBattlePoint(serverPluginResKillData.data.killinfo.A,
				                                                 serverPluginResKillData.data.killinfo.B);
			}

			if (a2 != null)
			{
				var lfplayer = LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResKillData.data.fight.killer);
				var lfplayer2 = LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResKillData.data.fight.dead);
				if (lfplayer != null && lfplayer2 != null)
				{
					LFGameManager.Instance.Rule.SetKillBonus(lfplayer, lfplayer2);
				}

				var team = lfplayer != null ? lfplayer.team : PunTeams.Team.none;
				var team2 = lfplayer2 != null ? lfplayer2.team : PunTeams.Team.none;
				var userName = lfplayer != null ? lfplayer.userName : string.Empty;
				var userName2 = lfplayer2 != null ? lfplayer2.userName : string.Empty;
				var racecode = lfplayer != null ? lfplayer.raceData.racecode : string.Empty;
				var racecode2 = lfplayer2 != null ? lfplayer2.raceData.racecode : string.Empty;

				var killerSplit = serverPluginResKillData.data.fight.killer.Split(new char[]
				{
					';'
				});

				switch (killerSplit[0])
				{
					case "boss":
						a2.ShowKillUI(team, LFMasterData.GetString(killerSplit[1]), killerSplit[2], team2, userName2,
						              racecode2);
						break;
					case "wall":
					case "bomb":
						a2.ShowKillUI(team, userName, racecode, team2, userName2, racecode2);
						break;
					default:
						a2.ShowKillUI(team, userName, racecode, team2, userName2, racecode2);
						break;
				}
			}

			return;
		}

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
			if (serverPluginResPickItem == null || serverPluginResPickItem.data == null ||
			    serverPluginResPickItem.data.item == null)
			{
				Debug.LogError("LFGAMEPLUGINCOMMAND.PICK Error :" + (string) content);
				return;
			}

			LFPlayer lfplayer3 = null;
			if (serverPluginResPickItem.data.item.pickType == 0)
			{
				lfplayer3 = LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResPickItem.data.item
				                                                                                        .playerUuid);
			}
			else
			{
				lfplayer3 = LFGameManager.Instance.ActorManager.GetPlayer(int.Parse(serverPluginResPickItem.data.item
				                                                                                           .playerUuid));
			}

			if (!lfplayer3)
			{
				Debug.Log("LFGAMEPLUGINCOMMAND.PICK No Player :" + (string) content);
				LFMapItemManager.instance.RemoveItemByServerUniqueId(serverPluginResPickItem.data.item.currentItemId);
				if (serverPluginResPickItem.data.item.nextCreateTime > 0)
				{
					LFGameManager.Instance.Rule.RegistSpawnItem(serverPluginResPickItem.data.item);
				}

				return;
			}

			var lfMapItem =
				LFMapItemManager.instance.GetItemByServerUniqueID(serverPluginResPickItem.data.item.currentItemId);
			if (lfMapItem == null)
			{
				return;
			}

			lfplayer3.OnGetItemByServerUinqueId(serverPluginResPickItem.data.item.currentItemId, lfMapItem.itemType);
			if (lfplayer3.IsProcessIsMine())
			{
				lfplayer3.OnGetItemOnlyMe(lfMapItem.itemType);
			}

			LFMapItemManager.instance.RemoveItemByServerUniqueId(serverPluginResPickItem.data.item.currentItemId);
			if (serverPluginResPickItem.data.item.nextCreateTime > 0)
			{
				LFGameManager.Instance.Rule.RegistSpawnItem(serverPluginResPickItem.data.item);
			}

			return;
		}

		if (handledCommand == "ruleTime")
		{
			var serverPluginResRuleTime = JsonReader.Deserialize<LFServerPluginResRuleTime>((string) content);
			if (serverPluginResRuleTime != null && serverPluginResRuleTime.data != null &&
			    serverPluginResRuleTime.data.ruletime != null)
			{
				LFGameManager.Instance.Rule.OnTimeEventFromServer(serverPluginResRuleTime.data.ruletime.eventId);
			}

			return;
		}

		if (handledCommand == "chapter_start")
		{
			var serverPluginResChapterStart = JsonReader.Deserialize<LFServerPluginResChapterStart>((string) content);
			var storyGameScene = a2 as LFStoryGameScene;
			if (storyGameScene != null)
			{
				storyGameScene.StartCoroutine(storyGameScene.ChapterStart(serverPluginResChapterStart.data.chapterID));
			}
			return;
		}

		if (handledCommand == "direct_end")
		{
			var serverPluginResDirectEnd = JsonReader.Deserialize<LFServerPluginResDirectEnd>((string) content);
			var storyGameScene2 = a2 as LFStoryGameScene;
			if (storyGameScene2 != null)
			{
				storyGameScene2.StartCoroutine(storyGameScene2.EndDirect(serverPluginResDirectEnd.data.chapterID));
			}

			return;
		}

		if (handledCommand == "chapter_mission_complete")
		{
			var serverPluginResChapterMissionComplete =
				JsonReader.Deserialize<LFServerPluginResChapterMissionComplete>((string) content);
			var lfstoryRule = gameRule as LFStoryRule;
			lfstoryRule.ChapterComplete();
			return;
		}

		if (handledCommand == "chapter_end")
		{
			var serverPluginResChapterEnd = JsonReader.Deserialize<LFServerPluginResChapterEnd>((string) content);
			var lfstoryRule2 = gameRule as LFStoryRule;
			lfstoryRule2.ChapterEnd();
			return;
		}

		if (handledCommand == "trigger_event")
		{
			var serverPluginResTriggerEvent =
				JsonReader.Deserialize<LFServerPluginResTriggerEvent>((string) content);
			var lfstoryRule3 = gameRule as LFStoryRule;
			lfstoryRule3.OnReceiveTriggerEvent(serverPluginResTriggerEvent.data);
			return;
		}

		if (handledCommand == "player_game_over")
		{
			return;
		}

		if (handledCommand == "gameover")
		{
			var serverPluginResGameOver = JsonReader.Deserialize<LFServerPluginResGameOver>((string) content);
			Debug.Log("LFGAMEPLUGINCOMMAND.GAMEOVER: " + (string) content);
			foreach (var lfserverPluginResResult in serverPluginResGameOver.data.resResultOfGame)
			{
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
							var lfplayerByUuid =
								LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResFlagOnAction.data
								                                                                               .playerUuid);
							if (!lfplayerByUuid)
							{
								Debug.LogError($"DROPFLAG Not Find User :{serverPluginResFlagOnAction.data.playerUuid}");
							}

							var droppos = new Vector3(serverPluginResFlagOnAction.data.positionX, 0f,
							                           serverPluginResFlagOnAction.data.positionY);
							LFGameManager.Instance.Rule.OnDropTeamBattleFlag(lfplayerByUuid, droppos);
						}
					}
				}
				else
				{
					var serverPluginResFlagOnAction2 = JsonReader.Deserialize<LFServerPluginResFlagOnAction>((string) content);
					if (serverPluginResFlagOnAction2 != null && serverPluginResFlagOnAction2.data != null)
					{
						var lfplayerByUuid2 =
							LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResFlagOnAction2.data
							                                                                                .playerUuid);
						if (!lfplayerByUuid2)
						{
							Debug.LogError($"GETFLAG Not Find User :{serverPluginResFlagOnAction2.data.playerUuid}");
						}

						LFGameManager.Instance.Rule.OnGetTeamBattleFlag(lfplayerByUuid2);
					}
				}
			}
			else
			{
				var serverPluginResFlagOnAction3 =
					JsonReader.Deserialize<LFServerPluginResFlagOnAction>((string) content);
				if (serverPluginResFlagOnAction3 != null && serverPluginResFlagOnAction3.data != null)
				{
					var lfplayerByUuid3 =
						LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResFlagOnAction3.data
						                                                                               .playerUuid);
					if (!lfplayerByUuid3)
					{
						Debug.LogError($"CANCELGETFLAG Not Find User :{serverPluginResFlagOnAction3.data.playerUuid}");
					}

					LFGameManager.Instance.Rule.OnCancelGainTeamBattleFlag(lfplayerByUuid3);
				}
			}
		}
		else
		{
			var serverPluginResFlagOnAction4 = JsonReader.Deserialize<LFServerPluginResFlagOnAction>((string) content);
			if (serverPluginResFlagOnAction4 != null && serverPluginResFlagOnAction4.data != null)
			{
				var lfplayerByUuid4 =
					LFGameManager.Instance.ActorManager.GetPlayerByUuid(serverPluginResFlagOnAction4.data
					                                                                               .playerUuid);
				if (!lfplayerByUuid4)
				{
					Debug.LogError($"TRYGETFLAG Not Find User :{serverPluginResFlagOnAction4.data.playerUuid}");
				}

				LFGameManager.Instance.Rule.OnGainTeamBattleFlag(lfplayerByUuid4);
			}
		}
	}

	private void SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID protocolid, object content) {
		RaiseEventOptions option = new RaiseEventOptions() {TargetActors = new int[1]};
		SendRaiseEvent(protocolid, content, true, option);
	}
	
	public void SendServerPluginGameReady() {
		LFServerPluginReqData a = new LFServerPluginReqData();
		Debug.Log("Send GameReady");
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_READY, a.SerializeToStr());
	}

	public void SendServerPluginGameOver() {
		LFServerPluginReqData a = new LFServerPluginReqData();
		Debug.Log("Send GameOver");
	}

	public void SendServerPluginKill
		(string killerTeam, string killerUuid, string deadUuid, int   deadType, string res) {
		LFServerPluginReqData a   = new LFServerPluginReqData();
		LFServerPluginKillData lfserverPluginKillData = new LFServerPluginKillData()
		                                                {
			                                                killerteam = killerTeam, killer = killerUuid,
			                                                dead = deadUuid, type = deadType, resObj = res
		                                                };
		string                 a2 = JsonWriter.Serialize(lfserverPluginKillData);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_KILLREQUEST, a.options);
		Debug.Log("kill : " + a2);
	}

	public void SendServerPluginReqSpawnItemAll(string itemType) {
		LFServerPluginReqData    a = new LFServerPluginReqData();
		LFServerPluginSpawnData lfserverPluginSpawnData = new LFServerPluginSpawnData()
		                                         {
			                                         type = itemType,
			                                         itemIdx = -1
		                                         };
		string                a2 = JsonWriter.Serialize(lfserverPluginSpawnData);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_SPAWN, a.options);
		Debug.Log("spawnAll : " + a2);
	}

	public void SendServerPluginReqSpawnItem(string itemType, int idx) {
		LFServerPluginReqData    a = new LFServerPluginReqData();
		LFServerPluginSpawnData lfserverPluginSpawnData = new LFServerPluginSpawnData()
		                                         {
			                                         type = itemType,
			                                         itemIdx = idx
		                                         };
		string                a2 = JsonWriter.Serialize(lfserverPluginSpawnData);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_SPAWN, a.options);
		Debug.Log("spawn : " + a2);
	}

	public void SendServerPluginPickItem(int          pickplayerid, string pickItemId, int playertype) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		string str = pickplayerid.ToString();
		LFServerPluginPickData lfserverPluginPickData = new LFServerPluginPickData()
		                                       {
			                                       itemId = pickItemId,
			                                       pickplayer = str,
			                                       picktype = playertype
		                                       };
		string a2 = JsonWriter.Serialize(lfserverPluginPickData);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_PICK, a.options);
		Debug.Log("pick : " + a2);
	}

	public void SendServerPluginSurvivalGameEnd(int endtype = 0) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginSurvivalGameEnd lfserverPluginSurvivalGameEnd = new LFServerPluginSurvivalGameEnd()
		                                                              {
			                                                              endType = endtype
		                                                              };
		string                  a2 = JsonWriter.Serialize(lfserverPluginSurvivalGameEnd);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEEND, a.options);
		Debug.LogWarning("SendServerPluginSurvivalGameEnd : " + a2);
	}

	public void SendServerPluginTeamBattleEnd(PunTeams.Team team) {
		LFServerPluginReqData a = new LFServerPluginReqData();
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

		string a2 = JsonWriter.Serialize(lfserverPluginGameEnd);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEEND, a.options);
		Debug.LogWarning("SendServerPluginTeamBattleEnd : " + a2);
	}

	public void SendServerPluginSquadEnd(PunTeams.Team team, int endtype = 0) {
		LFServerPluginReqData a = new LFServerPluginReqData();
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
		string a2 = JsonWriter.Serialize(lfserverPluginGameEnd);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEEND, a.options);
		Debug.LogWarning("SendServerPluginSquadEnd : " + a2);
	}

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

		LFServerPluginReqData a  = new LFServerPluginReqData();
		var                   a2 = new LFServerPluginGameEnd()
		                           {
			                           endType = endType,
			                           winner = winner,
			                           EpisodeCode = Singleton<LFMatchMakingManager>.Instance.episodeCode,
			                           Difficulty = Singleton<LFMatchMakingManager>.Instance.episodeDifficulty.ToString()
		                           };
		string                a3 = JsonWriter.Serialize(a2);
		a.options.Add("data", a3);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEEND, a.options);
		Debug.LogWarning("SendServerPluginStoryGameEnd : " + a3);
	}

	public void SendServerPluginRuleTimeEvent(int   eventId, object[] parameters) {
		Debug.Log("SendServerPluginRuleTimeEvent : " + eventId);
		LFServerPluginReqData a2 = new LFServerPluginReqData();
		LFServerPluginReqTimeEvent lfserverPluginReqTimeEvent = new LFServerPluginReqTimeEvent();
		lfserverPluginReqTimeEvent.eventId = eventId;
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

		lfserverPluginReqTimeEvent.servertime = 0L;
		string a3 = JsonWriter.Serialize(lfserverPluginReqTimeEvent);
		a2.options.Add("data", a3);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_RULE_TIMEEVENT, a2.options);
	}

	public void SendServerPluginActionOnFlag(string aplayeruuid, int actiontype, float posx, float posy) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginActionOnFlagData lfserverPluginActionOnFlagData = new LFServerPluginActionOnFlagData()
		                                                       {
			                                                       playerId = aplayeruuid, action = actiontype,
			                                                       positionX = posx, positionY = posy
		                                                       };
		string a2 = JsonWriter.Serialize(lfserverPluginActionOnFlagData);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_ACTIONONFLAG, a.options);
		Debug.LogWarning("actionOnFlag : " + a2);
	}

	public void SendServerPluginChapterReady(string uuid, int chapterID, string chapterCode) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginReqChapterReady lfserverPluginReqChapterReady = new LFServerPluginReqChapterReady()
		                                                     {
			                                                     playerUuid = uuid,
			                                                     chapterID = chapterID,
			                                                     chapterCode = chapterCode
		                                                     };
		string a2 = JsonWriter.Serialize(lfserverPluginReqChapterReady);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_CHAPTERREADY, a.options);
		Debug.LogWarning("SendServerPluginChapterReady : " + chapterCode);
	}

	public void        SendServerPluginDirectEnd(
		string uuid, int chapterID, string chapterCode, int   directID) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginReqDirectEnd lfserverPluginReqDirectEnd = new LFServerPluginReqDirectEnd()
		                                                        {
			                                                        playerUuid = uuid, chapterID = chapterID,
			                                                        chapterCode = chapterCode, directID = directID
		                                                        };
		string a2 = JsonWriter.Serialize(lfserverPluginReqDirectEnd);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_DIRECTEND, a.options);
		Debug.LogWarning("SendServerPluginDirectEnd : " + chapterCode);
	}

	public void      SendServerPluginChapterMissionComplete(
		string uuid, int chapterID, string chapterCode) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginReqChapterMissionComplete lfserverPluginReqChapterMissionComplete =
			new LFServerPluginReqChapterMissionComplete()
			{
				playerUuid = uuid, chapterID = chapterID, chapterCode = chapterCode
			};
		string a2 = JsonWriter.Serialize(lfserverPluginReqChapterMissionComplete);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_CHAPTERMISSIONCOMPLETE, a.options);
		Debug.LogWarning("SendServerPluginChapterMissionComplete : " + chapterCode);
	}

	public void       SendServerPluginTriggerEvent(
		string uuid, int chapterID, string chapterCode, string triggerKey, string eventParam1 = null,
		string                                               eventParam2 = null) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginReqTriggerEvent lfserverPluginReqTriggerEvent = new LFServerPluginReqTriggerEvent()
		                                                     {
			                                                     playerUuid = uuid, chapterID = chapterID,
			                                                     chapterCode = chapterCode, triggerKey = triggerKey,
			                                                     eventParam1 = eventParam1, eventParam2 = eventParam2
		                                                     };
		string a2 = JsonWriter.Serialize(lfserverPluginReqTriggerEvent);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_TRIGGEREVENT, a.options);
		Debug.LogWarning("SendServerPluginTriggerEvent : " + chapterCode);
	}

	public void SendServerPluginChapterEnd(string uuid, int chapterID, string chapterCode) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginReqChapterEnd lfserverPluginReqChapterEnd = new LFServerPluginReqChapterEnd()
		                                                 {
			                                                 playerUuid = uuid,
			                                                 chapterID = chapterID,
			                                                 chapterCode = chapterCode
		                                                 };
		string a2 = JsonWriter.Serialize(lfserverPluginReqChapterEnd);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_CHAPTEREND, a.options);
		Debug.LogWarning("SendServerPluginChapterEnd : " + chapterCode);
	}

	public void SendServerPluginStoryGameOver(
		string uuid, int chapterID, string chapterCode) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginReqStoryGameOver      lfserverPluginReqStoryGameOver = new LFServerPluginReqStoryGameOver()
		                                                                     {
			                                                                     playerUuid = uuid,
			                                                                     chapterID = chapterID,
			                                                                     chapterCode = chapterCode
		                                                                     };
		string                              a2                             = JsonWriter.Serialize(lfserverPluginReqStoryGameOver);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_GAMEOVER, a.options);
		Debug.LogWarning("SendServerPluginGameOver : " + chapterCode);
	}

	public void SendServerPluginRaiseTeamPoint(
		string targetplayeruuid, int gamemode, int teampoint) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginTeamPoint             lfserverPluginTeamPoint = new LFServerPluginTeamPoint()
		                                                              {
			                                                              playerId = targetplayeruuid, mode = gamemode,
			                                                              point = teampoint
		                                                              };
		string                              a2                      = JsonWriter.Serialize(lfserverPluginTeamPoint);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_RAISE_TEAMPOINT, a.options);
		Debug.LogWarning("RaiseTeamPoint : " + a2);
	}

	public void SendServerPluginRaiseSuddenPoint(int    teampoint) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginSuddenTeamPoint suddenTeamPoint = new LFServerPluginSuddenTeamPoint()
		                                             { mode = 2, point = teampoint };
		string a2 = JsonWriter.Serialize(suddenTeamPoint);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_RAISE_SUDDENPOINT, a.options);
		Debug.LogWarning("RaiseSuddenPoint : " + a2);
	}
	
	public void SendServerPluginRevive(string reviveUuid) {
		LFServerPluginReqData a = new LFServerPluginReqData();
		LFServerPluginReviveReq reviveReq = new LFServerPluginReviveReq()
		                                           {
			                                           uuid = reviveUuid
		                                           };
		string a2 = JsonWriter.Serialize(reviveReq);
		a.options.Add("data", a2);
		SendRaiseEventToServerPlugin(LFGAMEPROTOCOLID.SERVER_PLUGIN_REVIVE, a.options);
		Debug.Log("revive : " + a2);
	}
}
