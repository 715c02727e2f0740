// Game server stand-in: a match between two players (PROTOCOL §5) and what the clients told of it:
// whose turn, the last CHANGE, MOVECUEBALL and CHOOSECOLOR as relayed, the rounds won, the result.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Server
{
	public class Match
	{
		public const int TurnSeconds = 30;   // the turn clock, as GamePlayModel.roundTime
		public const int LastRound = 4;      // 23-point: the last round, as GamePlayModel.twentyThreeRound

		public readonly string Room;         // game room; a player rejoins it after a drop
		public readonly string Type;         // game_type of the result: hb_room, gold_room, friend_pk, score_23_room
		public readonly User[] Players;      // Players[0] breaks first
		public int Rounds = 1;               // mode_value: the winner needs more than half of them
		public readonly int[] Wins = new int[2];
		public int Expend = 3;               // what it costs: 1 gold, 2 nothing, 3 integral (the red packet's)
		public int RandomHb;                 // red packet of an hb_room match
		public int Round;                    // 23-point: rounds begun since the break, from 0
		public string Order;                 // 23-point: the rack order, a JSON list
		public Room Memory;                  // the memory room it was started from, if any
		public string Turn;                  // uid of the player to strike
		public int Visits = 1;               // visits of the rack so far, the break's the first
		public string Status;                // the Change name of the turn (user_status)
		public string LastChange, LastMove, LastColor;   // envelopes as relayed
		public int Frame = -1;               // envelope frame of the last CHANGE relayed
		public bool Shot;                    // a strike waits for its judging: the first CHANGE or round over
		public User Waiting;                 // the player who gets what a shot's judging gave once his own judge has reported it
		public readonly List<KeyValuePair<string, string>> Held = new List<KeyValuePair<string, string>>();
		public DateTime TurnStart = DateTime.UtcNow, Judged, Started = DateTime.UtcNow;
		public DateTime? Choosing, Announce;  // friend PK: the mode count-down's end; when the start is told
		public User Winner;                  // set at game over
		public bool Black;                   // won with the black
		public int Award;                    // what the winner got besides his stake
		public User Quitter;                 // the player who gave up, if one did
		public readonly HashSet<User> Seen = new HashSet<User>();   // players who have seen the result
		public readonly HashSet<User> Again = new HashSet<User>();
		public readonly List<User> Spectators = new List<User>();

		public Match(string room, string type, User first, User second)
		{
			Room = room;
			Type = type;
			Players = new[] { first, second };
			Turn = first.Name;
		}

		public User Other(User u) { return Players[0] == u ? Players[1] : Players[0]; }
		public User Player(string uid) { return Players.FirstOrDefault(p => p.Name == uid); }
		public bool Over { get { return Winner != null; } }

		public void Send(string method, string text, bool log = true)
		{
			foreach (User p in Players) p.Session?.Send(method, text, log: log);
		}
	}
}
