/*
 * Tracks the local player's group as a member list plus a reference to the player's own entry,
 * seeded as a lone master from the logged-in user's info. Group-change packets rebuild the list in
 * packet order and reuse known member objects. AddMember inserts or updates one entry, and
 * AddScore adjusts a score. If user info is missing at construction, the list stays null, and both
 * update paths retry the seeding first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LFGroupData
{
	public LFGroupMemeber myData;

	public List<LFGroupMemeber> groupMembers;

	public string currentGroupId = string.Empty;

	/// <summary>
	/// Returns false until myData exists, for example when user info was absent at construction.
	/// </summary>
	public bool iAmMaster
	{
		get
		{
			if (myData == null)
			{
				return false;
			}
			return myData.isMaster;
		}
	}

	public LFGroupData()
	{
		CreateDefaultGroupData();
	}

	private void CreateDefaultGroupData()
	{
		// Without user info nothing is created, so groupMembers and myData remain null.
		if (Singleton<LFUserData>.Instance.UserInfoV2 == null)
		{
			return;
		}
		groupMembers = new List<LFGroupMemeber>();
		LFGroupMemeber member = new LFGroupMemeber();
		member.userIdx = Singleton<LFUserData>.Instance.UserInfoV2.UserIdx.ToString();
		member.userNickName = Singleton<LFUserData>.Instance.UserInfoV2.Nickname;
		member.isMaster = true;
		member.isMine = true;
		member.userScore = Singleton<LFUserData>.Instance.UserInfoV2.UserPoint;
		member.userIcon = Singleton<LFUserData>.Instance.UserInfoV2.UserIcon;
		myData = member;
		groupMembers.Add(member);
	}

	public void UpdateGroupData(SC_Packet_GroupChanged packetMember)
	{
		if (groupMembers == null)
		{
			CreateDefaultGroupData();
		}
		// An empty member list returns early, leaving the current list and currentGroupId
		// unchanged.
		if (packetMember.members.Count <= 0)
		{
			return;
		}
		List<LFGroupMemeber> newMembers = new List<LFGroupMemeber>();
		for (int i = 0; i < packetMember.members.Count; i++)
		{
			// The packet carries only ids, so reusing the existing object keeps its nickname,
			// score and icon.
			LFGroupMemeber member = FindMember(groupMembers, packetMember.members[i]);
			if (member == null)
			{
				member = new LFGroupMemeber();
				member.userIdx = packetMember.members[i];
				member.userNickName = string.Empty;
				member.isMaster = false;
				member.isMine = false;
				member.userScore = 0;
				member.userIcon = 0;
			}
			member.isMaster = (packetMember.members[i] == packetMember.leader);
			newMembers.Add(member);
			// Only the local player's entry gets its score and icon refreshed from user info;
			// other entries keep the values they had.
			if (packetMember.members[i] == Singleton<LFUserData>.Instance.UserInfoV2.UserIdx.ToString())
			{
				myData = member;
				member.isMine = true;
				member.userScore = Singleton<LFUserData>.Instance.UserInfoV2.UserPoint;
				member.userIcon = Singleton<LFUserData>.Instance.UserInfoV2.UserIcon;
			}
			else
			{
				member.isMine = false;
			}
		}
		groupMembers = newMembers;
		currentGroupId = packetMember.group_id;
	}

	public void AddMember(string userid, string nickname, int score, int icon, bool ismaster)
	{
		if (groupMembers == null)
		{
			CreateDefaultGroupData();
		}
		// If the member is found, it keeps its nickname, while icon, score, master flag and isMine
		// are overwritten below.
		LFGroupMemeber member = FindMember(groupMembers, userid);
		if (member == null)
		{
			member = new LFGroupMemeber();
			member.userIdx = userid;
			member.userNickName = nickname;
			member.isMaster = ismaster;
			member.isMine = (userid == Singleton<LFUserData>.Instance.UserInfoV2.UserIdx.ToString());
			member.userScore = score;
			member.userIcon = icon;
			groupMembers.Add(member);
		}
		member.userIcon = icon;
		member.userScore = score;
		member.isMaster = ismaster;
		member.isMine = (userid == Singleton<LFUserData>.Instance.UserInfoV2.UserIdx.ToString());
	}

	private LFGroupMemeber FindMember(List<LFGroupMemeber> members, string useridx)
	{
		if (members == null)
		{
			return null;
		}
		for (int i = 0; i < members.Count; i++)
		{
			if (members[i] == null)
			{
				continue;
			}
			// The first match wins, null entries are skipped, and a null list yields null.
			if (useridx == members[i].userIdx)
			{
				return members[i];
			}
		}
		return null;
	}

	public bool IsGrouping()
	{
		return groupMembers.Count > 1;
	}

	public void AddScore(string useridx, int addscore)
	{
		if (groupMembers == null)
		{
			return;
		}
		for (int i = 0; i < groupMembers.Count; i++)
		{
			if (groupMembers[i] == null)
			{
				continue;
			}
			if (useridx == groupMembers[i].userIdx)
			{
				// Scores are clamped at zero: a score of 30 with addscore -50 becomes 0, not -20.
				// Only the first matching entry changes.
				groupMembers[i].userScore = Mathf.Max(0, groupMembers[i].userScore + addscore);
				break;
			}
		}
	}
}
