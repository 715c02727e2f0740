// Game server stand-in: leaving and coming back (PROTOCOL §3.3, §5.8, §5.9): a player's match is
// kept across a drop; back, he gets the opponent (get_db_user_Info) and the state the match was in
// (reconnectInfo: the last CHANGE, MOVECUEBALL and CHOOSECOLOR as relayed, whose turn, the wins);
// give_up ends the match with the other player as winner.
using System.Collections.Generic;

namespace Server
{
	public partial class GameServer
	{
		void AddReconnect()
		{
			serverCommands["get_db_user_Info"] = (s, a) => {
				if (s.User.Match != null) s.Send("smartCallbackReconnectOtherInfo", Json(new Dictionary<string, string> { { "user_info", Json(s.User.Match.Other(s.User).Attributes()) } }));
			};
			serverCommands["give_up"] = (s, a) => {
				Match m = s.User.Match;
				if (m == null || m.Over) return;
				m.Quitter = s.User;
				End(m, m.Other(s.User));
			};
		}

		string ReconnectInfo(Match m, User u, string type = "reconnectInfo")
		{
			User other = m.Other(u);
			Dictionary<string, object> info = new Dictionary<string, object> {
				{ "type", type }, { "game_type", m.Type }, { "user_name", u.Name }, { "user_win", m.Wins[System.Array.IndexOf(m.Players, u)] },
				{ "by_user_name", other.Name }, { "by_user_win", m.Wins[System.Array.IndexOf(m.Players, other)] }, { "mode_value", m.Rounds.ToString() },
				{ "change_user", m.Turn }, { "if_kaiqiu", m.LastChange == null ? 0 : 1 }, { "user_status", m.Status ?? "LineFreeBall" },
				{ "create_room_uname", m.Players[0].Name }, { "create_expend_type", m.Expend.ToString() }, { "join_expend_type", m.Expend.ToString() },
				{ "random_hb", m.RandomHb }, { "round_number", m.Round } };
			if (m.LastMove != null) info["move_cueball"] = m.LastMove;
			if (m.LastChange != null) info["change_user_info"] = m.LastChange;
			if (m.LastColor != null) info["choose_color"] = m.LastColor;
			return Json(info);
		}
	}
}
