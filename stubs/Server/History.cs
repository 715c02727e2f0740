// Game server stand-in: what the played matches tell (PROTOCOL §7): a user's history, page by page,
// his statistics (win rate, run-away rate, three-win streaks, zhaqing, jieqing), the last match's
// result for a player who has not seen it, and who follows whom.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Server
{
	public partial class GameServer
	{
		void AddHistory()
		{
			calls["smartListInfo"] = (s, a) => {
				int size = int.Parse(a[2]), page = int.Parse(a[3]);
				if (a[0] == "user_history_record") {
					IEnumerable<Match> played = Matches(users.Values.FirstOrDefault(u => u.UserCode == a[1])).Reverse();
					s.Send("smartCallbackHistoryInfo", Json(new Dictionary<string, string> { { "user_history_record", Json(played.Skip(page * size).Take(size).Select(Record)) } }));
				} else if (a[0] == "my_tracking_list") {
					IEnumerable<User> followed = FindUser(a[1])?.Follows ?? new List<User>();
					s.Send("smartCallbackFollowList", Json(new Dictionary<string, string> { { "list", Json(followed.Skip(page * size).Take(size).Select(f => new Dictionary<string, object> {
						{ "user_name", f.Name }, { "iconType", 0 }, { "icon", f.IconUrl }, { "sex", int.Parse(f.Sex) }, { "circleName", "" }, { "phone", f.Name } })) } }));
				}
			};
			serverCommands["user_fight_data"] = (s, a) => s.Send("smartCallbackBattleinfo", Json(new Dictionary<string, string> { { "userInfo", FightData(FindUser(a[3])) } }));
			// smartFollow(uid, gz_type): 0 asks whether he is followed ("0" when he is), 1 follows, 2 unfollows
			calls["smartFollow"] = (s, a) => {
				User other = FindUser(a[0]);
				bool following = s.User.Follows.Contains(other);
				if (a[1] == "1" && other != null && !following) s.User.Follows.Add(other);
				if (a[1] == "2") s.User.Follows.Remove(other);
				bool result = a[1] == "0" ? !following : a[1] == "1" ? other != null : following;
				s.Send("smartCallbackFollow", Json(new Dictionary<string, string> { { "gz_type", a[1] }, { "result", result ? "1" : "0" } }));
			};
			extensions["if_reveal_result"] = (s, k, j) => s.User.Match?.Seen.Add(s.User);
		}

		IEnumerable<Match> Matches(User u) { return Played.Where(m => m.Players.Contains(u)); }

		// A history row (both sides of the match, what the winner got and the loser paid).
		static Dictionary<string, object> Record(Match m)
		{
			User w = m.Winner, l = m.Other(w);
			return new Dictionary<string, object> {
				{ "type", m.Type == "friend_pk" ? 4 : m.Expend == 1 ? 2 : m.Expend == 2 ? 1 : 3 }, { "mateType", m.Type == "score_23_room" ? 2 : 1 },
				{ "winner_ucode", w.UserCode }, { "winner_uname", w.Name }, { "winner_icon_url", w.IconUrl }, { "winner_icon_type", 0 }, { "winner_sex", int.Parse(w.Sex) },
				{ "winner_award_value", m.Award.ToString("0.00", CultureInfo.InvariantCulture) },
				{ "loser_ucode", l.UserCode }, { "loser_uname", l.Name }, { "loser_icon_url", l.IconUrl }, { "loser_icon_type", 0 }, { "loser_sex", int.Parse(l.Sex) },
				{ "loser_expend_value", Cost(m).ToString() }, { "loser_expend_type", m.Expend },
				{ "createDate", m.Started.ToLocalTime().ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) } };
		}

		// The statistics object; the rates and the count are written with a decimal point, as the client reads them as doubles.
		string FightData(User u)
		{
			List<Match> played = Matches(u).ToList();
			string Rate(int n) { return (played.Count == 0 ? 0 : (double)n / played.Count).ToString("0.0###", CultureInfo.InvariantCulture); }
			return "{\"win_rate\":" + Rate(played.Count(m => m.Winner == u)) + ",\"run_away_rate\":" + Rate(played.Count(m => m.Quitter == u)) +
				",\"total_number\":" + played.Count + ".0,\"circleName\":\"\",\"zhaqing\":\"" + played.Count(m => m.Winner == u && Cleared(m, 1)) +
				"\",\"jieqing\":\"" + played.Count(m => m.Winner == u && Cleared(m, 2)) + "\",\"three_win_streak\":\"" + Runs(u).Count(r => r.run == 3) + "\"}";
		}

		// The user's matches in order, each with his wins in a row up to and including it.
		IEnumerable<(Match match, int run)> Runs(User u)
		{
			int run = 0;
			foreach (Match m in Matches(u)) yield return (m, run = m.Winner == u ? run + 1 : 0);
		}

		// The winner won the rack in its `visits`th visit, the match not given up: the breaker's first
		// (zhaqing) or, after the other's break, the second (jieqing).
		static bool Cleared(Match m, int visits) { return m.Quitter == null && m.Turn == m.Winner.Name && m.Visits == visits; }

		// What a game over tells of the match, "1" or "0" each: zhaqing, jieqing, and three_win_streak
		// (the winner's third win in a row).
		string[] Feats(Match m)
		{
			return new[] { Cleared(m, 1), Cleared(m, 2), Runs(m.Winner).First(r => r.match == m).run == 3 }.Select(f => f ? "1" : "0").ToArray();
		}

		// After a login outside any game: the result of the user's last match, if he has not seen it.
		void LastMatch(Session s)
		{
			Match m = Matches(s.User).LastOrDefault();
			if (m == null || m.Seen.Contains(s.User)) return;
			Dictionary<string, object> record = Record(m);
			record["type"] = m.Type == "hb_room" ? 3 : m.Type == "friend_pk" ? 4 : 1;
			record["mateType"] = m.Rounds;
			record["winner_result"] = m.Seen.Contains(m.Winner) ? 1 : 0;
			record["loser_result"] = m.Seen.Contains(m.Other(m.Winner)) ? 1 : 0;
			record["whether_online_status"] = "0";
			record["champion_user"] = "";
			s.Send("smartCallbackLastHistory", Json(record) + "@" + m.Winner.Name + "@" + string.Join("@", Feats(m)));
		}
	}
}
