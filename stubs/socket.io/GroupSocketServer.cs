// Stand-in for the game's group/matching socket server (not rebuilt): an in-process server that keeps the
// connected users, their parties, invitations and matching rooms, and answers the events LFSocketManager and
// LFMatchMakingManager emit. Replies are acks wrapped in an array ([{req_id, error, payload}]); pushes are
// plain objects. No network: Socket components reach it directly, and tests/hosts may add users with ConnectUser.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace socket.io
{
	public static class GroupSocketServer
	{
		public const string OK = "0";
		/// <summary>The request names a user, group, invitation or room that is not there, or a full party.</summary>
		public const string ERROR_REFUSED = "1000001";
		/// <summary>A member of the party is already matching or in a game.</summary>
		public const string ERROR_MEMBER_BUSY = "1000011";
		/// <summary>Only the party leader may do this.</summary>
		public const string ERROR_NOT_LEADER = "1000012";

		public const int MAX_PARTY = 3;

		/// <summary>Game seconds a matching room waits for more players before it is declared ready.</summary>
		public static float MatchWaitSeconds = 3f;

		public abstract class Peer
		{
			public string UserId { get; internal set; }
			internal bool isMatching;
			internal abstract void Deliver(string eventName, string data);
		}

		/// <summary>A user connected by a test or host, without a Socket component: pushes are kept in Received.</summary>
		public class RemoteUser : Peer
		{
			public readonly List<KeyValuePair<string, string>> Received = new List<KeyValuePair<string, string>>();

			internal override void Deliver(string eventName, string data)
			{
				Received.Add(new KeyValuePair<string, string>(eventName, data));
			}

			/// <summary>Sends an event as the game does and returns the ack text.</summary>
			public string Emit(string eventName, string json)
			{
				string ack = null;
				Receive(this, eventName, json, true, reply => ack = reply);
				return ack;
			}

			public void Disconnect()
			{
				Drop(this);
			}
		}

		private class SocketPeer : Peer
		{
			public Socket socket;

			internal override void Deliver(string eventName, string data)
			{
				socket.Deliver(eventName, data);
			}
		}

		private class User
		{
			public string id;
			public readonly List<Peer> peers = new List<Peer>();
			public bool inGame;
			public Group group;
		}

		private class Group
		{
			public string id;
			public string leader;
			public readonly List<string> members = new List<string>();
			public readonly HashSet<string> watchers = new HashSet<string>();
		}

		private class Invitation
		{
			public string id;
			public string from;
			public string to;
		}

		private class Party
		{
			public string leader;
			public readonly List<JObject> members = new List<JObject>();
		}

		private class Room
		{
			public string name;
			public string type;
			public string subtype;
			public float createdAt;
			public bool ready;
			public readonly List<Party> parties = new List<Party>();

			public int Count
			{
				get { return parties.Sum(p => p.members.Count); }
			}

			public int Capacity
			{
				get { return type == "story" ? 3 : 6; }
			}
		}

		private static readonly Dictionary<string, User> users = new Dictionary<string, User>();
		private static readonly Dictionary<string, Group> groups = new Dictionary<string, Group>();
		private static readonly Dictionary<string, Invitation> invitations = new Dictionary<string, Invitation>();
		private static readonly List<Room> rooms = new List<Room>();
		private static readonly List<KeyValuePair<Peer, string[]>> outbox = new List<KeyValuePair<Peer, string[]>>();
		private static int serial;

		/// <summary>Forgets every user, party, invitation and room (tests).</summary>
		public static void Reset()
		{
			users.Clear();
			groups.Clear();
			invitations.Clear();
			rooms.Clear();
			outbox.Clear();
		}

		/// <summary>Connects a user that has no Socket component, e.g. a second player in a test.</summary>
		public static RemoteUser ConnectUser(string userId)
		{
			RemoteUser peer = new RemoteUser();
			Attach(peer, userId);
			return peer;
		}

		internal static Peer Accept(Socket socket, string url)
		{
			SocketPeer peer = new SocketPeer();
			peer.socket = socket;
			Attach(peer, QueryValue(url, "user_id"));
			return peer;
		}

		private static void Attach(Peer peer, string userId)
		{
			peer.UserId = userId ?? string.Empty;
			GetUser(peer.UserId).peers.Add(peer);
			Debug.Log("GroupSocketServer: user " + peer.UserId + " connected");
			peer.Deliver("connected", new JObject { { "user_id", peer.UserId } }.ToString(Formatting.None));
		}

		internal static void Drop(Peer peer)
		{
			User user;
			if (peer == null || !users.TryGetValue(peer.UserId, out user) || !user.peers.Remove(peer))
			{
				return;
			}
			if (peer.isMatching)
			{
				CancelMatching(user.id);
			}
			if (user.peers.Count == 0)
			{
				CancelMatching(user.id);
				foreach (Invitation invitation in invitations.Values.Where(i => i.from == user.id || i.to == user.id).ToList())
				{
					invitations.Remove(invitation.id);
				}
				if (user.group != null)
				{
					RemoveFromGroup(user.group, user.id);
				}
				user.inGame = false;
			}
			Flush();
		}

		/// <summary>Declares ready every matching room that has waited MatchWaitSeconds.</summary>
		public static void Tick()
		{
			foreach (Room room in rooms.Where(r => !r.ready && Time.time - r.createdAt >= MatchWaitSeconds).ToList())
			{
				SetReady(room);
			}
			Flush();
		}

		internal static void Receive(Peer peer, string eventName, string data, bool isJson, Action<string> reply)
		{
			JObject packet = isJson && !string.IsNullOrEmpty(data) ? JObject.Parse(data) : new JObject();
			string userId = peer.UserId;
			JObject ack = new JObject();
			ack["req_id"] = packet["req_id"];
			JObject payload = null;
			string error;
			switch (eventName)
			{
				case "getStatusOfUsers": error = GetStatusOfUsers(packet, out payload); break;
				case "invite": error = Invite(userId, packet, out payload); break;
				case "acceptInvitation": error = AcceptInvitation(userId, packet, out payload); break;
				case "rejectInvitation": error = RejectInvitation(userId, packet); break;
				case "watchGroupById": error = WatchGroup(userId, packet, out payload); break;
				case "unwatchGroupById": error = UnwatchGroup(userId, packet); break;
				case "leave": error = Leave(userId); break;
				case "ban": error = Ban(userId, packet); break;
				case "setLeader": error = SetLeader(userId, packet); break;
				case "goToLobby": error = GoToLobby(userId, packet); break;
				case "sendMessageToUser": error = SendMessageToUser(userId, packet); break;
				case "setStateForGameStart": GetUser(userId).inGame = true; error = OK; break;
				case "setStateForGameEnd": GetUser(userId).inGame = false; error = OK; break;
				case "matchingStart": error = MatchingStart(peer, packet); break;
				case "forceMatchingFinish": error = ForceMatchingFinish(peer, packet); break;
				case "matchingCancel": error = CancelMatching(userId) ? OK : ERROR_REFUSED; break;
				case "doneMatchingRoom": error = rooms.RemoveAll(r => r.name == (string)packet["room_name"]) > 0 ? OK : ERROR_REFUSED; break;
				default:
					Debug.Log("GroupSocketServer: no handler for " + eventName);
					return;
			}
			ack["error"] = error;
			if (payload != null)
			{
				ack["payload"] = payload;
			}
			reply(new JArray(ack).ToString(Formatting.None));
			Flush();
		}

		private static string GetStatusOfUsers(JObject packet, out JObject payload)
		{
			JObject states = new JObject();
			foreach (JToken id in packet["users"] as JArray ?? new JArray())
			{
				User user;
				string state = "disconnected";
				if (users.TryGetValue((string)id, out user) && user.peers.Count > 0)
				{
					state = user.inGame ? "ingame" : user.group != null ? "grouped" : "connected";
				}
				states[(string)id] = state;
			}
			payload = new JObject { { "states", states } };
			return OK;
		}

		private static string Invite(string userId, JObject packet, out JObject payload)
		{
			payload = null;
			string to = (string)packet["to_user_id"];
			User target;
			Group group = GetUser(userId).group;
			if (to == userId || !users.TryGetValue(to ?? string.Empty, out target) || target.peers.Count == 0
				|| (group != null && (group.members.Contains(to) || group.members.Count >= MAX_PARTY)))
			{
				return ERROR_REFUSED;
			}
			Invitation invitation = new Invitation { id = "invitation_" + (++serial), from = userId, to = to };
			invitations[invitation.id] = invitation;
			PushGroup(to, "invited", new JObject
			{
				{ "invitation_id", invitation.id },
				{ "from_user_id", userId },
				{ "extra_data", packet["extra_data"] },
			});
			payload = new JObject { { "invitation_id", invitation.id } };
			return OK;
		}

		private static string AcceptInvitation(string userId, JObject packet, out JObject payload)
		{
			payload = null;
			Invitation invitation;
			if (!invitations.TryGetValue((string)packet["invitation_id"] ?? string.Empty, out invitation) || invitation.to != userId)
			{
				return ERROR_REFUSED;
			}
			invitations.Remove(invitation.id);
			User inviter = GetUser(invitation.from);
			if (inviter.peers.Count == 0 || (inviter.group != null && inviter.group.members.Count >= MAX_PARTY))
			{
				return ERROR_REFUSED;
			}
			User user = GetUser(userId);
			if (user.group != null)
			{
				RemoveFromGroup(user.group, userId);
			}
			Group group = inviter.group;
			if (group == null)
			{
				group = new Group { id = "group_" + (++serial), leader = inviter.id };
				group.members.Add(inviter.id);
				groups[group.id] = group;
				inviter.group = group;
				PushGroup(inviter.id, "joinedGroup", new JObject { { "group_id", group.id } });
			}
			group.members.Add(userId);
			user.group = group;
			PushGroup(inviter.id, "responseOfInvitation", new JObject
			{
				{ "invitation_id", invitation.id },
				{ "result", "accept" },
				{ "extra_data", packet["extra_data"] },
			});
			PushGroup(userId, "joinedGroup", new JObject { { "group_id", group.id } });
			PushGroupChanged(group);
			payload = new JObject { { "group_id", group.id } };
			return OK;
		}

		private static string RejectInvitation(string userId, JObject packet)
		{
			Invitation invitation;
			if (!invitations.TryGetValue((string)packet["invitation_id"] ?? string.Empty, out invitation) || invitation.to != userId)
			{
				return ERROR_REFUSED;
			}
			invitations.Remove(invitation.id);
			PushGroup(invitation.from, "responseOfInvitation", new JObject
			{
				{ "invitation_id", invitation.id },
				{ "result", "reject" },
				{ "extra_data", packet["extra_data"] },
			});
			return OK;
		}

		private static string WatchGroup(string userId, JObject packet, out JObject payload)
		{
			payload = null;
			Group group;
			if (!groups.TryGetValue((string)packet["group_id"] ?? string.Empty, out group))
			{
				return ERROR_REFUSED;
			}
			group.watchers.Add(userId);
			payload = GroupInfo(group);
			PushGroup(userId, "groupChanged", GroupInfo(group));
			return OK;
		}

		private static string UnwatchGroup(string userId, JObject packet)
		{
			Group group;
			if (groups.TryGetValue((string)packet["group_id"] ?? string.Empty, out group))
			{
				group.watchers.Remove(userId);
			}
			return OK;
		}

		private static string Leave(string userId)
		{
			Group group = GetUser(userId).group;
			if (group == null)
			{
				return ERROR_REFUSED;
			}
			RemoveFromGroup(group, userId);
			return OK;
		}

		private static string Ban(string userId, JObject packet)
		{
			Group group = GetUser(userId).group;
			string target = (string)packet["to_user_id"];
			if (group == null || group.leader != userId)
			{
				return ERROR_NOT_LEADER;
			}
			if (target == userId || !group.members.Contains(target))
			{
				return ERROR_REFUSED;
			}
			RemoveFromGroup(group, target);
			return OK;
		}

		private static string SetLeader(string userId, JObject packet)
		{
			Group group = GetUser(userId).group;
			string target = (string)packet["to_user_id"];
			if (group == null || group.leader != userId)
			{
				return ERROR_NOT_LEADER;
			}
			if (!group.members.Contains(target))
			{
				return ERROR_REFUSED;
			}
			group.leader = target;
			PushGroupChanged(group);
			return OK;
		}

		private static string GoToLobby(string userId, JObject packet)
		{
			Group group = GetUser(userId).group;
			if (group == null)
			{
				return ERROR_REFUSED;
			}
			foreach (string member in group.members.Where(m => m != userId))
			{
				PushGroup(member, "goToLobby", new JObject { { "group_id", group.id }, { "extra_data", packet["extra_data"] } });
			}
			return OK;
		}

		private static string SendMessageToUser(string userId, JObject packet)
		{
			string to = (string)packet["to_user_id"];
			User target;
			if (to == null || !users.TryGetValue(to, out target) || target.peers.Count == 0)
			{
				return ERROR_REFUSED;
			}
			PushGroup(to, "receiveMessageFromUser", new JObject { { "from_user_id", userId }, { "extra_data", packet["extra_data"] } });
			return OK;
		}

		private static string MatchingStart(Peer peer, JObject packet)
		{
			string userId = peer.UserId;
			Group group = GetUser(userId).group;
			if (group != null && group.leader != userId)
			{
				return ERROR_NOT_LEADER;
			}
			Party party = new Party { leader = userId };
			foreach (JObject member in (packet["members"] as JArray ?? new JArray()).OfType<JObject>())
			{
				party.members.Add(member);
			}
			if (party.members.Count == 0)
			{
				party.members.Add(new JObject { { "user_id", userId } });
			}
			List<string> ids = party.members.Select(m => (string)m["user_id"]).ToList();
			if (ids.Any(id => GetUser(id).inGame || FindWaitingParty(id) != null))
			{
				return ERROR_MEMBER_BUSY;
			}
			peer.isMatching = true;
			string type = (string)packet["type"];
			string subtype = (string)packet["subtype"] ?? string.Empty;
			Room room = rooms.FirstOrDefault(r => !r.ready && r.type == type && r.subtype == subtype && r.Count + ids.Count <= r.Capacity);
			if (room == null)
			{
				room = new Room { name = "room_" + (++serial), type = type, subtype = subtype, createdAt = Time.time };
				rooms.Add(room);
			}
			room.parties.Add(party);
			foreach (string id in ids.Where(id => id != userId))
			{
				PushGroup(id, "matchingStarted", new JObject { { "room_name", room.name }, { "type", type }, { "subtype", subtype } });
			}
			if (room.Count >= room.Capacity)
			{
				SetReady(room);
			}
			else
			{
				PushMatchingInfo(room);
			}
			return OK;
		}

		private static string ForceMatchingFinish(Peer peer, JObject packet)
		{
			peer.isMatching = true;
			string name = (string)packet["room_name"];
			Room room = string.IsNullOrEmpty(name) ? rooms.FirstOrDefault(r => !r.ready && FindParty(r, peer.UserId) != null)
				: rooms.FirstOrDefault(r => r.name == name);
			if (room == null)
			{
				return ERROR_REFUSED;
			}
			if (!room.ready)
			{
				SetReady(room);
			}
			return OK;
		}

		/// <summary>Takes the user's party out of its waiting room and tells the other members. False when it was not waiting.</summary>
		private static bool CancelMatching(string userId)
		{
			Room room = rooms.FirstOrDefault(r => !r.ready && FindParty(r, userId) != null);
			if (room == null)
			{
				return false;
			}
			Party party = FindParty(room, userId);
			room.parties.Remove(party);
			foreach (JObject member in party.members)
			{
				string id = (string)member["user_id"];
				if (id != userId)
				{
					PushMatching(id, "matchingCancel", new JObject { { "room_name", room.name } });
				}
			}
			if (room.parties.Count == 0)
			{
				rooms.Remove(room);
			}
			else
			{
				PushMatchingInfo(room);
			}
			return true;
		}

		private static void SetReady(Room room)
		{
			room.ready = true;
			PushMatchingInfo(room);
		}

		/// <summary>Tells every member of the room who is in it; team modes get the parties split into two teams, each party kept whole.</summary>
		private static void PushMatchingInfo(Room room)
		{
			JObject info = new JObject
			{
				{ "room_name", room.name },
				{ "is_ready", room.ready },
				{ "type", room.type },
				{ "subtype", room.subtype },
				{ "members", new JArray(room.parties.SelectMany(p => p.members)) },
			};
			if (room.type == "teambattle")
			{
				JArray teamA = new JArray();
				JArray teamB = new JArray();
				foreach (Party party in room.parties)
				{
					JArray team = teamA.Count <= teamB.Count ? teamA : teamB;
					foreach (JObject member in party.members)
					{
						team.Add(new JObject { { "user_id", member["user_id"] } });
					}
				}
				info["teams"] = new JArray(teamA, teamB);
			}
			foreach (JObject member in room.parties.SelectMany(p => p.members))
			{
				PushMatching((string)member["user_id"], "matchingInfoChanged", info);
			}
		}

		private static Party FindParty(Room room, string userId)
		{
			return room.parties.FirstOrDefault(p => p.members.Any(m => (string)m["user_id"] == userId));
		}

		private static Party FindWaitingParty(string userId)
		{
			return rooms.Where(r => !r.ready).Select(r => FindParty(r, userId)).FirstOrDefault(p => p != null);
		}

		/// <summary>The user leaves: they get a party of their own and leavedGroup; a party left with one member breaks up.</summary>
		private static void RemoveFromGroup(Group group, string userId)
		{
			group.members.Remove(userId);
			group.watchers.Remove(userId);
			GetUser(userId).group = null;
			PushAlone(userId, group.id);
			if (group.members.Count == 1)
			{
				string last = group.members[0];
				group.members.Clear();
				GetUser(last).group = null;
				groups.Remove(group.id);
				PushAlone(last, group.id);
				return;
			}
			if (group.leader == userId)
			{
				group.leader = group.members[0];
			}
			PushGroupChanged(group);
		}

		private static void PushAlone(string userId, string groupId)
		{
			PushGroup(userId, "groupChanged", new JObject { { "group_id", string.Empty }, { "leader", userId }, { "members", new JArray(userId) } });
			PushGroup(userId, "leavedGroup", new JObject { { "group_id", groupId } });
		}

		private static void PushGroupChanged(Group group)
		{
			foreach (string watcher in group.watchers)
			{
				PushGroup(watcher, "groupChanged", GroupInfo(group));
			}
		}

		private static JObject GroupInfo(Group group)
		{
			return new JObject { { "group_id", group.id }, { "leader", group.leader }, { "members", new JArray(group.members) } };
		}

		/// <summary>Party events go to the user's sockets that are not matching sockets.</summary>
		private static void PushGroup(string userId, string eventName, JObject data)
		{
			User user;
			if (!users.TryGetValue(userId, out user))
			{
				return;
			}
			foreach (Peer peer in user.peers.Where(p => !p.isMatching))
			{
				Post(peer, eventName, data);
			}
		}

		/// <summary>Matching events go to the user's matching socket, or to their party sockets when they have none.</summary>
		private static void PushMatching(string userId, string eventName, JObject data)
		{
			User user;
			if (!users.TryGetValue(userId, out user))
			{
				return;
			}
			Peer matching = user.peers.FirstOrDefault(p => p.isMatching);
			if (matching != null)
			{
				Post(matching, eventName, data);
			}
			else
			{
				PushGroup(userId, eventName, data);
			}
		}

		private static void Post(Peer peer, string eventName, JObject data)
		{
			outbox.Add(new KeyValuePair<Peer, string[]>(peer, new[] { eventName, data.ToString(Formatting.None) }));
		}

		/// <summary>Pushes are sent after the ack of the request that caused them.</summary>
		private static void Flush()
		{
			KeyValuePair<Peer, string[]>[] pending = outbox.ToArray();
			outbox.Clear();
			foreach (KeyValuePair<Peer, string[]> item in pending)
			{
				item.Key.Deliver(item.Value[0], item.Value[1]);
			}
		}

		private static User GetUser(string userId)
		{
			User user;
			if (!users.TryGetValue(userId ?? string.Empty, out user))
			{
				user = new User { id = userId ?? string.Empty };
				users[user.id] = user;
			}
			return user;
		}

		private static string QueryValue(string url, string key)
		{
			int query = url == null ? -1 : url.IndexOf('?');
			if (query < 0)
			{
				return null;
			}
			foreach (string pair in url.Substring(query + 1).Split('&'))
			{
				int eq = pair.IndexOf('=');
				if (eq > 0 && pair.Substring(0, eq) == key)
				{
					return Uri.UnescapeDataString(pair.Substring(eq + 1));
				}
			}
			return null;
		}
	}
}
