// Game server stand-in: friend PK rooms (PROTOCOL §4.4): a private room numbered by its creator's
// userCode; a second player joins it by that number; the choose-mode count-down (smartMatchCountDown)
// gives either player 5 s to pick 1, 3 or 5 rounds (mode_value, one round when none is picked),
// then both are told the mode and, a moment later, who breaks. No stakes.
using System;
using System.Collections.Generic;

namespace Server
{
	public partial class GameServer
	{
		readonly Dictionary<string, User> privateRooms = new Dictionary<string, User>();   // number → creator

		void AddFriendRooms()
		{
			calls["smartCreateRoom"] = (s, a) => {
				privateRooms[s.User.UserCode] = s.User;
				s.Send("smartCallbackCreateRoom", Json(new Dictionary<string, string> { { "roomName", s.User.UserCode } }));
			};
			calls["smartRemoveCreateRoom"] = (s, a) => { if (a[0] == s.User.UserCode) privateRooms.Remove(a[0]); };
			calls["smartJoinPrivateRoom"] = JoinPrivateRoom;
			calls["smartMatchCountDown"] = (s, a) => {
				Match m = s.User.Match;
				if (a[0] != "choose_mode" || m == null || m.Choosing != null || m.Announce != null || m.Type != "friend_pk" || m.Rounds > 0) return;
				m.Choosing = DateTime.UtcNow.AddSeconds(6);
				m.Send("smartCallbackMatchResponse", "choose_mode");
			};
		}

		void JoinPrivateRoom(Session s, string[] a)
		{
			if (!privateRooms.TryGetValue(a[0], out User creator) || creator == s.User || creator.Session == null) {
				s.Send("smartCallbackJoinPrivateRoom", Json(new Dictionary<string, string> { { "status", "0" } }));
				return;
			}
			privateRooms.Remove(a[0]);
			Match m = new Match("pk_" + a[0] + "_" + (++lastMatch), "friend_pk", creator, s.User) { Expend = 2, Rounds = 0 };
			Begin(m, false);
			s.Send("smartCallbackJoinPrivateRoom", Json(new Dictionary<string, string> { { "status", "1" }, { "roomName", m.Room }, { "by_userCode", creator.UserCode } }));
		}

		// The mode of a friend PK (the first pick, or "1" when the count-down ran out): told to both, the start 3 s later.
		void Decide(Match m, string mode)
		{
			m.Choosing = null;
			m.Rounds = int.Parse(mode);
			m.Announce = DateTime.UtcNow.AddSeconds(3);
			m.TurnStart = m.Announce.Value;
			m.Send("smartCallbackMode", Json(new Dictionary<string, string> { { "mode_value", mode } }));
		}
	}
}
