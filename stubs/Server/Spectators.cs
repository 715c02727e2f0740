// Game server stand-in: spectating (PROTOCOL §6): the live matches are listed; a spectator who joins
// one gets both players and the state the match stands in (as a player coming back gets it), then
// every message of the match as its players get it, and the winner at its end.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
	public partial class GameServer
	{
		void AddSpectators()
		{
			extensions["get_spectators_list"] = (s, k, v) => s.Send("smartCallbackGetSpectatorsList", Json(ActiveMatches().Select(m => new Dictionary<string, string> {
				{ "roomNum", m.Room }, { "game_type", m.Type }, { "spectators_count", m.Spectators.Count.ToString() },
				{ "userName", m.Players[0].Name }, { "user_sex", m.Players[0].Sex }, { "user_icon", m.Players[0].IconUrl },
				{ "by_userName", m.Players[1].Name }, { "by_user_sex", m.Players[1].Sex }, { "by_user_icon", m.Players[1].IconUrl } })));
			calls["smartSpectatorJoinRoom"] = (s, a) => {
				Match m = Watched(a[0]);
				if (m != null && !m.Spectators.Contains(s.User)) m.Spectators.Add(s.User);
				s.User.Watching = m;
				s.Send("smartCallbackPlayerToSpectator", m == null ? "PLAYER_TO_SPECTATOR_ERROR" : "PLAYER_TO_SPECTATOR");
			};
			calls["smartPlayerUserAttribute"] = (s, a) => {
				Match m = Watched(a[0]);
				if (m != null) s.Send("smartCallbackPlayerUserAttribute", Json(m.Players.Select(p => p.Attributes())));
			};
			extensions["spectators_leave_room_events"] = (s, k, room) => {
				s.User.Watching?.Spectators.Remove(s.User);
				s.User.Watching = null;
				s.Send("smartCallbackSpectatorsLeaveRoom", "1");
			};
		}

		Match Watched(string room) { return ActiveMatches().FirstOrDefault(m => m.Room == room); }

		// A message of the match to its spectators, as its players get it (ServerMessage).
		static void Spectate(Match m, string text)
		{
			foreach (User w in m.Spectators) w.Session?.Send("smartCallbackSpectatorServer", text);
		}
	}
}
