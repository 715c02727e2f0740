// Game server stand-in: matching and play (PROTOCOL §5): the quick match and the activity match pair
// two waiting players; strikes and ball in hand are relayed to the other player, ball groups to both;
// a turn change is passed on with the next striker the client's change names; round and game over
// follow the judges' smartRoundOver; the turn clock ticks and a turn that runs out passes with ball
// in hand.
// Both clients judge every shot (PotStrike, PotAnother): the first report of a shot is taken, and
// each player gets the turn change once his own judge has reported it (or 3 s after the first).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json.Nodes;
using System.Threading;

namespace Server
{
	public partial class GameServer
	{
		readonly Dictionary<string, User> waiting = new Dictionary<string, User>();   // quick-match room → waiting player
		public readonly List<Match> Played = new List<Match>();                      // finished matches, for history
		readonly Random random = new Random();
		Timer clock;
		int lastMatch;

		void AddPlay()
		{
			calls["smartJoinRoom"] = (s, a) => { s.Room = a[0]; s.Send("smartCallbackRoomJoin", a[0]); };
			extensions["match"] = (s, k, room) => Pair(s.User, room);
			calls["smartMatchActivity"] = (s, a) => Pair(s.User, s.Room);   // team_code is never set: all wait together
			variables["match_state"] = (s, v) => { if (waiting.TryGetValue(s.Room ?? "", out User u) && u == s.User) waiting.Remove(s.Room); };
			calls["smartServer"] = (s, a) => Dispatch(serverCommands, a[0], h => h(s, a));
			serverCommands["STRIKE"] = (s, a) => Relay(s, a[3], false, m => { m.Shot = true; m.TurnStart = DateTime.UtcNow; });
			serverCommands["CHOOSECOLOR"] = (s, a) => Relay(s, a[3], true, m => m.LastColor = a[3]);
			serverCommands["MOVECUEBALL"] = (s, a) => Relay(s, a[3], false, m => m.LastMove = a[3]);
			calls["smartChange"] = Change;
			calls["smartRoundOver"] = RoundOver;
			variables["again_status"] = Again;
			variables["mode_value"] = (s, v) => { if (s.User.Match?.Choosing != null) Decide(s.User.Match, v); else s.Send("smartCallbackMode", Json(new Dictionary<string, string> { { "mode_value", v } })); };
			calls["smartRoomAttribute"] = (s, a) => {
				Match m = s.User.Match, w = a[1] == "spectator_reconnectInfo" ? Watched(a[0]) : null;
				if (w != null) s.Send("smartCallbackRoomAttribute", ReconnectInfo(w, w.Players[0], a[1]));
				if (m == null || m.Choosing != null) return;   // a friend PK's start is told once the mode is chosen
				if (a[1] == "priority") s.Send("smartCallbackRoomAttribute", Priority(m));
				else if (a[1] == "reconnectInfo") s.Send("smartCallbackRoomAttribute", ReconnectInfo(m, s.User));
			};
			calls["smartUserAttribute"] = (s, a) => { if (s.User.Match != null) s.Send("smartCallbackOtherUserAttribute", Json(s.User.Match.Other(s.User).Attributes())); };
			clock = new Timer(_ => { lock (sync) Tick(); }, null, 1000, 1000);
		}

		// match(gameType, room), or smartMatchActivity in activity_room: the first player of a room waits,
		// the second is paired with him. The activity room's match is a red-packet one.
		void Pair(User u, string room)
		{
			if (waiting.TryGetValue(room, out User first) && first != u && first.Session != null) {
				waiting.Remove(room);
				Begin(new Match(room + "_" + (++lastMatch), room == "hb_room" || room == "activity_room" ? "hb_room" : "gold_room", first, u), true);
			} else {
				waiting[room] = u;
			}
		}

		// What each player of a match pays at its start: gold, nothing, or integral.
		static int Cost(Match m)
		{
			return m.Expend == 1 ? int.Parse(Mode1("competition_integral_expend_gold")) : m.Expend == 3 ? int.Parse(Mode1("competition_hb_expend_integral")) : 0;
		}

		// Starts a match: each player pays, then is told the mode, the opponent and who breaks
		// (the priority attribute), unless the clients ask for them or start it themselves.
		void Begin(Match m, bool announce)
		{
			if (m.Type == "hb_room" && m.RandomHb == 0) m.RandomHb = random.Next(int.Parse(Mode1("competition_hb_award_min")), int.Parse(Mode1("competition_hb_award_max")) + 1);
			foreach (User p in m.Players) {
				if (m.Expend == 1) p.Gold -= Cost(m); else p.Integral -= Cost(m);
				p.Match = m;
				p.GameRoom = m.Room;
			}
			Write("   match " + m.Room + ": " + m.Players[0].Name + " breaks, " + m.Players[1].Name);
			if (!announce) return;
			m.Send("smartCallbackMode", Json(new Dictionary<string, string> { { "mode_value", m.Rounds.ToString() } }));
			Introduce(m);
		}

		// Each player is told his opponent, then who breaks.
		static void Introduce(Match m)
		{
			foreach (User p in m.Players) p.Session?.Send("smartCallbackOtherUserAttribute", Json(m.Other(p).Attributes()));
			m.Send("smartCallbackRoomAttribute", Priority(m));
		}

		// The priority room attribute (PROTOCOL §5.1): who breaks, the rounds, the costs, the red packet.
		static string Priority(Match m)
		{
			return Json(new Dictionary<string, object> {
				{ "type", "priority" }, { "priority", m.Turn }, { "game_mode", m.Rounds }, { "create_expend_type", m.Expend.ToString() },
				{ "join_expend_type", m.Expend.ToString() }, { "random_hb", m.RandomHb } });
		}

		// A message of the match as smartCallbackServer carries it; 23-point games also tell the round.
		static string ServerMessage(Match m, string message)
		{
			Dictionary<string, object> text = new Dictionary<string, object> { { "message", message } };
			if (m.Type == "score_23_room") text["round_number"] = m.Round;
			return Json(text);
		}

		// A message of the match to the other player, or to both (smartCallbackServer), after noting it.
		void Relay(Session s, string message, bool both, Action<Match> note)
		{
			Match m = s.User.Match;
			if (m == null || m.Over) return;
			note(m);
			string text = ServerMessage(m, message);
			foreach (User p in m.Players)
				if (both || p != s.User) p.Session?.Send("smartCallbackServer", text);
			Spectate(m, text);
		}

		// What the judging of a shot gives (a turn change, a new round) goes to the player whose judge
		// reported it, and is held for the other until his own judge has reported too (he may still be
		// replaying the shot).
		void Tell(Match m, User reporter, params KeyValuePair<string, string>[] messages)
		{
			foreach (var message in messages) reporter.Session?.Send(message.Key, message.Value);
			m.Waiting = m.Other(reporter);
			m.Held.Clear();
			m.Held.AddRange(messages);
			m.Judged = DateTime.UtcNow;
		}

		void Release(Match m)
		{
			foreach (var message in m.Held) {
				m.Waiting.Session?.Send(message.Key, message.Value);
				if (message.Key == "smartCallbackServer") Spectate(m, message.Value);   // the spectators replay the shot too
			}
			m.Held.Clear();
			m.Waiting = null;
		}

		// Both judges report a shot; the first report is the one judged on. A later one only
		// releases what was held for its player until his own judge had reported.
		Match FirstReport(Session s)
		{
			Match m = s.User.Match;
			if (m == null || m.Over) return null;
			if (!m.Shot) {
				if (m.Waiting == s.User) Release(m);
				return null;
			}
			m.Shot = false;
			return m;
		}

		// smartChange(cmd, room, key, envelope, change_user, frame, change). change_user is the shooter
		// for Common and the other player otherwise; the next striker is the other of change_user for
		// Common and GoOn. The envelope goes on with that striker as userCode.
		void Change(Session s, string[] a)
		{
			Match m = FirstReport(s);
			if (m == null) return;
			JsonNode envelope = JsonNode.Parse(a[3]);
			User changeUser = m.Player(a[4]) ?? s.User;
			string next = a[6] == "Common" || a[6] == "GoOn" ? m.Other(changeUser).Name : changeUser.Name;
			JsonNode change = JsonNode.Parse((string)envelope["json_object"]);
			change["userCode"] = next;
			envelope["json_object"] = change.ToJsonString(options);
			m.Frame = (int)envelope["frame"];
			m.Status = a[6];
			Pass(m, next);
			m.LastChange = envelope.ToJsonString(options);
			Tell(m, s.User, new KeyValuePair<string, string>("smartCallbackServer", ServerMessage(m, m.LastChange)));
		}

		// smartRoundOver(room, winner uid, if_black8_over): the round's winner breaks the next round;
		// once he has won more than half of the rounds the match is over.
		void RoundOver(Session s, string[] a)
		{
			Match m = FirstReport(s);
			if (m == null) return;
			User winner = m.Player(a[1]);
			int w = Array.IndexOf(m.Players, winner);
			m.Black = a[2] == "1";
			if (++m.Wins[w] * 2 > m.Rounds) { End(m, winner); return; }
			m.Turn = winner.Name;
			m.Visits = 1;
			m.TurnStart = DateTime.UtcNow;
			m.LastChange = m.LastMove = m.LastColor = null;
			Tell(m, s.User, new KeyValuePair<string, string>("smartCallbackRoundOver", Json(new Dictionary<string, string> { { "kaiqiu_user_ID", winner.Name } })),
				new KeyValuePair<string, string>("smartCallbackRoomAttribute", Priority(m)));   // a new rack, the winner breaking
		}

		// Game over: the winner gets the award (the red packet; the gold stakes back with the award
		// and integral; in a free room the award for a game won with the black), the match is kept
		// for history, a memory room is left to its owner, and both are told.
		void End(Match m, User winner)
		{
			m.Winner = winner;
			if (m.Type == "hb_room") winner.Balance += m.Award = m.RandomHb;
			else if (m.Expend == 1) {
				winner.Gold += Cost(m) + (m.Award = int.Parse(Mode1("tournament_gold_integral_award_gold_value")));
				winner.Integral += int.Parse(Mode1("competition_integral_award_gold"));
			} else if (m.Expend == 2 && m.Black) winner.Gold += m.Award = int.Parse(Mode1("tournament_free_integral_award_value"));
			foreach (User p in m.Players) p.GameRoom = null;
			m.Memory?.Players.RemoveAll(p => p != m.Memory.Creator);
			Played.Add(m);
			Write("   match " + m.Room + " won by " + winner.Name);
			string[] feats = Feats(m);
			m.Send("smartCallbackGameOver", Json(new Dictionary<string, string> {
				{ "winner_user_ID", winner.Name }, { "zhaqing", feats[0] }, { "jieqing", feats[1] }, { "three_win_streak", feats[2] },
				{ "user_champion", "" }, { "champion_jc_value", "0" }, { "whether_online_status", "0" }, { "if_user_integral", "0" },
				{ "game_type", m.Type } }));
			foreach (User w in m.Spectators) w.Session?.Send("smartCallbackSpectatorGameOver", Json(new Dictionary<string, string> { { "winner_user_ID", winner.Name } }));
		}

		// again_status 1 after a game over: when both ask, the same two play again, the winner
		// breaking (the clients start it); "0" when the other has gone.
		void Again(Session s, string value)
		{
			Match m = s.User.Match;
			if (m == null || !m.Over || value != "1") return;
			User other = m.Other(s.User);
			m.Again.Add(s.User);
			if (other.Session == null || other.Match != m) {
				s.Send("smartCallbackAgainGame", Json(new Dictionary<string, string> { { "again_status", "0" } }));
			} else if (m.Again.Contains(other)) {
				m.Send("smartCallbackAgainGame", Json(new Dictionary<string, string> { { "again_status", "1" } }));
				Begin(new Match(m.Room, m.Type, m.Winner, m.Other(m.Winner)) { Rounds = m.Rounds, Expend = m.Expend, RandomHb = m.RandomHb }, false);
			}
		}

		// Each second: a turn change held for a player whose judge has not reported goes to him 3 s
		// after the first report; the time left of the turn goes to both players, and a turn that
		// runs out passes to the other player with ball in hand (behind the line before any CHANGE).
		void Tick()
		{
			foreach (Match m in ActiveMatches()) {
				if (m.Choosing < DateTime.UtcNow) Decide(m, "1");
				if (m.Announce < DateTime.UtcNow) {
					m.Announce = null;
					Introduce(m);
				}
				if (m.Choosing != null || m.Announce != null) continue;
				if (m.Waiting != null && (DateTime.UtcNow - m.Judged).TotalSeconds >= 3) Release(m);
				int left = Match.TurnSeconds - (int)(DateTime.UtcNow - m.TurnStart).TotalSeconds;
				if (left > 0) {
					m.Send("smartCallbackCountTimeResponse", Json(new Dictionary<string, string> {
						{ "return_time", left.ToString(CultureInfo.InvariantCulture) }, { "countDown_time", Match.TurnSeconds.ToString() } }), false);
					continue;
				}
				Pass(m, m.Other(m.Player(m.Turn)).Name);
				m.Status = m.LastChange == null ? "LineFreeBall" : "FreeBall";
				Dictionary<string, object> change = new Dictionary<string, object> { { "change_user", m.Turn }, { "if_kaiqiu", m.LastChange == null ? "0" : "1" } };
				if (m.Frame >= 0) change["frame"] = m.Frame;
				if (m.Type == "score_23_room") change["round_number"] = m.Round;
				m.Send("smartCallbackChangeStrikeUser", Json(change));
			}
		}

		// The turn goes to `next`; back to the breaker a new round begins, up to the last round.
		static void Pass(Match m, string next)
		{
			if (m.Turn == m.Players[1].Name && next == m.Players[0].Name && m.Round < Match.LastRound) m.Round++;
			if (next != m.Turn) m.Visits++;
			m.Turn = next;
			m.TurnStart = DateTime.UtcNow;
		}

		IEnumerable<Match> ActiveMatches()
		{
			HashSet<Match> seen = new HashSet<Match>();
			foreach (User u in users.Values)
				if (u.Match != null && !u.Match.Over && seen.Add(u.Match)) yield return u.Match;
		}
	}
}
