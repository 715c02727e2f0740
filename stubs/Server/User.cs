// Game server stand-in: a player as the server keeps him in memory, made at his first login.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Server
{
	public class User
	{
		public const int StartGold = 1000, StartYb = 500, StartIntegral = 100, StartFreeIntegral = 5;

		public readonly string Name;     // login name, also the uid of every game message
		public readonly string UserCode; // number, unique per user (own memory-room number)
		public string Token;             // token of the latest login
		public int Gold = StartGold, Yb = StartYb, Integral = StartIntegral, FreeIntegralNum = StartFreeIntegral;
		public decimal Balance;          // red-packet money
		public bool GuidanceDone;        // tutorial finished and rewarded
		public readonly Dictionary<string, int> GuidanceStatistics = new Dictionary<string, int>();  // tutorial step → times reported
		public DateTime EmoticonsUntil;  // the emoticon pack is his until then
		public string Sex = "1", IconUrl = "";
		public string CueAddress;        // address of the cue bound to the user, null when none
		public string GameRoom;          // game room the user plays in, null when none
		public Match Match;              // the latest match the user played in
		public Match Watching;           // the match the user watches as a spectator
		public readonly List<User> Follows = new List<User>();   // the users he follows, in the order he followed them
		public Session Session;          // current connection, null when offline

		public User(string name, string userCode) { Name = name; UserCode = userCode; }

		public string BalanceText { get { return Balance.ToString("0.00", CultureInfo.InvariantCulture); } }

		// The user-attribute object (PROTOCOL §3.2): all values strings.
		public Dictionary<string, object> Attributes()
		{
			return new Dictionary<string, object> {
				{ "db_uname", Name }, { "iconUrl", IconUrl }, { "balance", BalanceText }, { "gold", Gold.ToString() },
				{ "integral", Integral.ToString() }, { "yb", Yb.ToString() }, { "sex", Sex }, { "uid", Name },
				{ "userCode", UserCode }, { "roomName", GameRoom ?? "" }
			};
		}

		// The coin-value object (PROTOCOL §4.2); the server reports no VIP and no lottery.
		public Dictionary<string, object> Coins()
		{
			return new Dictionary<string, object> {
				{ "gold", Gold.ToString() }, { "yb", Yb.ToString() }, { "balance", BalanceText }, { "integral", Integral.ToString() },
				{ "free_integral_num", FreeIntegralNum.ToString() }, { "if_vip", "0" }, { "if_lottery", "false" }
			};
		}
	}
}
