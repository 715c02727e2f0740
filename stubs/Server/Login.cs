// Game server stand-in: the login chain (PROTOCOL §3, §4.1, §4.2, §9): login and token check, the
// configuration of the game modes, balances, the tutorial and its reward, the lobby, the own room.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Server
{
	public partial class GameServer
	{
		// The game modes of get_configuration_value (PROTOCOL §4.2): mode "1" carries every setting the
		// client reads, modes "3" and "5" (best of 3 / 5 friend PK) their prices and titles.
		public static readonly Dictionary<string, object>[] Modes = {
			new Dictionary<string, object> {
				{ "mode_value", "1" }, { "award_gold_value", "180" }, { "expend_gold_value", "100" }, { "gold_title", "金币场" },
				{ "hb_expend_value", "100" }, { "hb_award_value", "1" }, { "expend_pk", "100" }, { "title_pk", "一局定胜负" },
				{ "timing_vip", "30" }, { "share_award_yb", "50" }, { "emo_buy_value", "200" }, { "emo_limit_time", "30" },
				{ "user_everyday_free_jf", "5" }, { "vip_everyday_free_jf", "10" },
				{ "competition_hb_award_min", "1" }, { "competition_hb_award_max", "10" }, { "competition_hb_expend_integral", "50" },
				{ "competition_integral_award_gold", "10" }, { "competition_integral_award_yb", "10" },
				{ "competition_integral_expend_gold", "100" }, { "competition_integral_expend_yb", "100" },
				{ "award_integral_free", "5" }, { "award_integral_free_vip", "10" },
				{ "competition_free_integral_limit", "5" }, { "competition_free_integral_limit_vip", "10" },
				{ "score_23_round_value", 4 }, { "tournament_free_integral_award_value", "50" },
				{ "tournament_gold_integral_award_gold_value", "80" },
				{ "game_guidance_award_gold", "500" }, { "game_guidance_award_bonus", "1" }
			},
			new Dictionary<string, object> {
				{ "mode_value", "3" }, { "award_gold_value", "540" }, { "expend_gold_value", "300" }, { "expend_pk", "300" }, { "title_pk", "三局两胜" }
			},
			new Dictionary<string, object> {
				{ "mode_value", "5" }, { "award_gold_value", "900" }, { "expend_gold_value", "500" }, { "expend_pk", "500" }, { "title_pk", "五局三胜" }
			}
		};

		static string Mode1(string key) { return (string)Modes[0][key]; }

		void AddLogin()
		{
			calls["smartLogin"] = Login;
			calls["smartJoinReconnectRoom"] = JoinRoom;
			calls["smartUserRoomName"] = (s, a) => s.Send("smartCallbackHasRoomName", FindUser(a[0])?.GameRoom ?? "NoName");
			calls["smartGuidanceStatistic"] = (s, a) => {
				s.User.GuidanceStatistics.TryGetValue(a[0], out int n);
				s.User.GuidanceStatistics[a[0]] = n + 1;
			};
			variables["token"] = (s, v) => s.Send("smartCallbackValidation_token", Json(new Dictionary<string, string> { { "result", v == s.User.Token ? "1" : "0" } }));
			extensions["get_configuration_value"] = (s, k, j) => s.Send("smartCallbackConfigValue", Json(new Dictionary<string, string> { { "configuration_value", Json(Modes) } }));
			extensions["get_gold_and_yb_Info"] = (s, k, j) => s.Send("smartCallbackCoinValue", Json(s.User.Coins()));
			extensions["getting_started_guidance"] = Guidance;
			extensions["lobby_events"] = (s, k, j) => s.Send("smartCallbackRoomList", Lobby(s.User, j));
			// after a drop outside any game room: the own memory room ("" when there is none), and the
			// last match's result if the user has not seen it
			extensions["reconnect_on_loss"] = (s, k, j) => {
				Room own = OwnRoom(s.User);
				s.Send("smartCallbackHasMemoryRoom", own == null ? "" : Json(new Dictionary<string, object> {
					{ "room_number", own.Number }, { "room_name", own.Name }, { "room_type", own.Type }, { "total_number", own.Players.Count }, { "join_status", 0 } }));
				LastMatch(s);
			};
		}

		// smartLogin(name, password, zone, token): a non-empty token is accepted; one session per user.
		void Login(Session s, string[] a)
		{
			string name = a[0], token = a[3];
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(token)) {
				s.Send("smartCallbackLogin", string.IsNullOrEmpty(name) ? "refused: no user name" : "refused: no token");
				return;
			}
			if (!users.TryGetValue(name, out User u)) users[name] = u = new User(name, (++lastUserCode).ToString());
			if (u.Session != null && u.Session != s) u.Session.Close();
			if (s.User != null && s.User != u && s.User.Session == s) s.User.Session = null;
			u.Token = token;
			u.Session = s;
			s.User = u;
			s.Send("smartCallbackLogin", "true");
			s.Send("smartCallbackUserAttribute", Json(u.Attributes()));
		}

		// smartJoinReconnectRoom(name): the lobby, or the game room of the player's match (back after a drop).
		void JoinRoom(Session s, string[] a)
		{
			bool known = a[0] == "lobby" || a[0] == s.User.GameRoom;
			if (known) s.Room = a[0];
			s.Send("smartCallbackRoomJoin", known ? a[0] : "");
		}

		// getting_started_guidance type select|update; update rewards the first finish only.
		void Guidance(Session s, string key, string type)
		{
			User u = s.User;
			if (type == "select") {
				s.Send("smartCallbackNoviceCourse", u.GuidanceDone ? "1" : "0");
			} else if (type == "update") {
				if (!u.GuidanceDone) {
					u.GuidanceDone = true;
					u.Gold += int.Parse(Mode1("game_guidance_award_gold"));
					u.Balance += decimal.Parse(Mode1("game_guidance_award_bonus"), CultureInfo.InvariantCulture);
				}
				s.Send("SmartFoxCallBackStartedGuidance", Json(new Dictionary<string, string> {
					{ "balance", u.BalanceText }, { "gold", u.Gold.ToString() }, { "integral", u.Integral.ToString() } }));
			}
		}

		Room OwnRoom(User u) { return rooms.FirstOrDefault(r => r.Number == u.UserCode); }

		// "<lobby_type>@<gold online>@<hb online>@<own room or "">@<rooms>" (PROTOCOL §4.1); lobby type 1 gold,
		// 2 red packet, 3 all (an object of three lists), 4 23-point; the own room is not repeated in the list.
		string Lobby(User u, string type)
		{
			int roomType = type == "2" ? 2 : type == "4" ? 3 : 1;
			Room own = OwnRoom(u);
			if (own != null && type != "3" && own.Type != roomType) own = null;
			List<Dictionary<string, object>> Rows(int t) { return rooms.Where(r => r.Type == t && r.Creator != u).Select(r => r.Row()).ToList(); }
			int Online(int t) { return rooms.Where(r => r.Type == t).Sum(r => r.Players.Count); }
			string list = type == "3"
				? Json(new Dictionary<string, object> { { "hb_lobby_list", Rows(2) }, { "gold_lobby_list", Rows(1) }, { "score_23_lobby_list", Rows(3) } })
				: Json(Rows(roomType));
			return type + "@" + Online(1) + "@" + Online(2) + "@" + (own == null ? "" : Json(own.Row())) + "@" + list;
		}
	}
}
