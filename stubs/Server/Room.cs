// Game server stand-in: a memory room listed in the lobby (PROTOCOL §4.1, §4.3).
using System.Collections.Generic;

namespace Server
{
	public class Room
	{
		public string Number;      // room id; a memory room carries its creator's userCode
		public string Name;
		public int Type;           // 1 integral (gold), 2 red packet, 3 23-point
		public int ExpendType;     // 1 gold, 2 free, 3 integral
		public User Creator;
		public readonly List<User> Players = new List<User>();

		// One lobby row (PROTOCOL §4.1).
		public Dictionary<string, object> Row()
		{
			return new Dictionary<string, object> {
				{ "room_name", Name }, { "room_number", Number }, { "room_type", Type },
				{ "create_user_userName", Creator.Name }, { "create_user_iconUrl", Creator.IconUrl },
				{ "create_user_sex", int.Parse(Creator.Sex) }, { "total_number", Players.Count }, { "zd_name", "" },
				{ "create_user_phone", Creator.Name }, { "create_user_userCode", Creator.UserCode },
				{ "create_user_if_vip", "0" }, { "create_user_if_champion", "0" }, { "create_expend_type", ExpendType }
			};
		}
	}
}
