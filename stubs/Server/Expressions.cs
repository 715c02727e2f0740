// Game server stand-in: emoticons and chat in a match (PROTOCOL §8): whether the user's emoticon
// pack is still his, the pack bought with gold at the configured price for the configured days
// (refused when gold is short), and each emoticon or chat text delivered to the named opponent.
using System;

namespace Server
{
	public partial class GameServer
	{
		void AddExpressions()
		{
			extensions["emoticon_if_available_events"] = (s, k, j) => s.Send("smartCallbackExpression", s.User.EmoticonsUntil > DateTime.UtcNow ? "1" : "0");
			extensions["emoticon_package_buy_events"] = (s, k, j) => {
				User u = s.User;
				int price = int.Parse(Mode1("emo_buy_value"));
				if (u.Gold < price) { s.Send("smartCallbackBuyExpression", "0"); return; }
				u.Gold -= price;
				u.EmoticonsUntil = (u.EmoticonsUntil > DateTime.UtcNow ? u.EmoticonsUntil : DateTime.UtcNow).AddDays(int.Parse(Mode1("emo_limit_time")));
				s.Send("smartCallbackBuyExpression", "1");
			};
			// smartSendExpression(cmd, content, opponent uid, kind): kind 1 an emoticon, 2 a chat text
			calls["smartSendExpression"] = (s, a) => {
				if (users.TryGetValue(a[2] ?? "", out User to)) to.Session?.Send("smartCallbackShowExpression", a[1] + "@" + a[3]);
			};
		}
	}
}
