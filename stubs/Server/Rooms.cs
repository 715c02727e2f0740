// Game server stand-in: memory rooms (PROTOCOL §4.3): a player's own room, listed in the lobby until
// he closes it; a second player joins it, the owner receives or refuses him, and a received join
// starts a match of the room's kind (8-ball or 23-point) at the room's cost.
using System.Collections.Generic;
using System.Linq;

namespace Server
{
	public partial class GameServer
	{
		void AddRooms()
		{
			calls["smartCreateMemoryRoom"] = CreateRoom;
			calls["smartJoinOrDelMemoryRoom"] = (s, a) => { if (a[0] == "del_cache_room_events") CloseRoom(s); else if (a[0] == "join_room_control_events") JoinMemoryRoom(s, a[1], a[3]); };
			variables["operation"] = Receive;
			extensions["get_whether_online_events"] = (s, k, uid) => { if (FindUser(uid)?.Session != null) s.Send("SmartFoxCallBackWhetherOnlineStatus", "1"); };
		}

		// smartCreateMemoryRoom(type, name, expend): the player's room, numbered by his userCode, replaces any he had.
		void CreateRoom(Session s, string[] a)
		{
			rooms.RemoveAll(r => r.Creator == s.User);
			Room room = new Room { Number = s.User.UserCode, Name = a[1], Type = int.Parse(a[0]), ExpendType = int.Parse(a[2]), Creator = s.User };
			room.Players.Add(s.User);
			rooms.Add(room);
			s.Send("smartCallbackCreateMemoryRoom", Json(new Dictionary<string, object> {
				{ "room_number", room.Number }, { "room_name", room.Name }, { "room_type", room.Type }, { "total_number", room.Players.Count } }));
		}

		void CloseRoom(Session s)
		{
			int closed = rooms.RemoveAll(r => r.Creator == s.User);
			s.Send("smartCallbackDelMemoryRoom", closed > 0 ? "1" : "0");
		}

		// join_room_control_events: both are told who is in the room (the owner's entry marked
		// create_user); an unknown, own or full room is an error.
		void JoinMemoryRoom(Session s, string number, string expend)
		{
			Room room = rooms.FirstOrDefault(r => r.Number == number);
			if (room == null || room.Creator == s.User || room.Players.Count > 1) { s.Send("smartCallbackjoinRoomError", "0"); return; }
			room.Players.Add(s.User);
			List<Dictionary<string, object>> members = room.Players.Select(p => {
				Dictionary<string, object> m = new Dictionary<string, object> {
					{ "userCode", p.UserCode }, { "join_user", p.Name }, { "db_uname", p.Name }, { "iconUrl", p.IconUrl },
					{ "onLine_status", p.Session != null ? "1" : "0" }, { "sex", p.Sex }, { "join_expend_type", room.ExpendType } };
				if (p == room.Creator) m["create_user"] = p.Name;
				return m;
			}).ToList();
			foreach (User p in room.Players) p.Session?.Send("smartCallbackJoinMemoryRoom", Json(members));
		}

		// operation from the owner: 1 starts the match (the owner breaks), 0 refuses the joiner and closes the room.
		void Receive(Session s, string value)
		{
			Room room = rooms.FirstOrDefault(r => r.Creator == s.User && r.Players.Count > 1);
			if (room == null) return;
			User joiner = room.Players[1];
			if (value != "1") {
				rooms.Remove(room);
				string refused = Json(new Dictionary<string, string> { { "status", "0" }, { "create_user_name", s.User.Name } });
				foreach (User p in room.Players) p.Session?.Send("SmartFoxCallBackReceiveAndRefuse", refused);
				return;
			}
			string type = room.Type == 3 ? "score_23_room" : room.Type == 2 ? "hb_room" : "gold_room";
			Match m = new Match("room_" + room.Number + "_" + (++lastMatch), type, s.User, joiner) { Expend = room.ExpendType, Memory = room };
			if (room.Type == 3) m.Order = Json(Enumerable.Range(1, 15).OrderBy(i => random.Next()).ToList());
			Begin(m, false);
			Dictionary<string, string> start = new Dictionary<string, string> {
				{ "status", "1" }, { "roomName", m.Room },
				{ "roomModel", Json(new Dictionary<string, object> { { "room_type", room.Type }, { "create_user_phone", s.User.Name } }) } };
			if (m.Order != null) start["random_order"] = m.Order;
			m.Send("smartCallbackJoinGame", Json(start));
		}
	}
}
