/*
 * Plays a complete red-packet quick match between two phones: leaving the queue, pairing, turns
 * until a result, then the server's payout and the balance shown on the home page, followed by an
 * activity match. The PlayToTheEnd callback checks after each turn that the other phone replayed
 * the shot with the shooter's cue values and that group sprites appear once groups are chosen.
 * Money checks compare the server's user balances with the match's RandomHb.
 */
using System.Globalization;
using System.Linq;
using Server;
using Xunit;

public class QuickMatchTests : TwoPhones
{
    [Fact]
    public void TwoPlayersMeetAndPlayTurnsToGameOver()
    {
        bob.culture = new CultureInfo("de-DE");   // comma decimals on bob's phone
        alice.Run("HomePageOnClick.matchHongBao");   // she leaves the queue again: back to the home page's panel and the lobby
        // Alone in the queue, alice is in room "hb_room" with Matching shown.
        Assert.True(Until(() => (string)alice.Game.roomModel.roomNumber == "hb_room" && (bool)alice.Game.homePageUI.transform.Find("Matching").gameObject.activeSelf));
        alice.Run("HomePageOnClick.UIActive ExitMatch_Button");
        Assert.True((bool)alice.Game.homePageUI.transform.Find("Message").gameObject.activeSelf && !(bool)alice.Game.homePageUI.transform.Find("Matching").gameObject.activeSelf);
        // Leaving the queue also moves her server session back to the lobby.
        Assert.True(Until(() => server.FindUser("alice").Session.Room == "lobby"));
        QuickMatch();
        Assert.Equal("bob", alice.Label(alice.Game.gameUI, "GameUI/Match_Title/OtherData/UserName"));
        Assert.Equal("alice", bob.Label(bob.Game.gameUI, "GameUI/Match_Title/OtherData/UserName"));
        Assert.True(Batter(alice) && !Batter(bob));   // alice waited first: priority names her

        // Both flags only ever turn true, so once groups are chosen the sprite check runs on every
        // later turn; the match must contain at least one foul.
        bool foul = false, groups = false;
        PlayToTheEnd(shooter =>
        {
            Phone other = shooter == alice ? bob : alice;   // the shot was replayed with the shooter's cue and force
            // Bob's phone uses comma decimals, so these exact float matches show the replayed
            // values were not altered by culture.
            Assert.Equal((float)shooter.Game.strikeModel.cueForce, (float)other.Game.strikeModel.cueForce);
            Assert.Equal((float)shooter.Game.strikeModel.cuePos.x, (float)other.Game.strikeModel.cuePos.x);
            foul |= shooter.Game.change.ToString() == "FreeBall";
            groups |= alice.Game.playerModel.sort.ToString() != "Null";
            if (groups) Assert.StartsWith("sort_", bob.Sprite(bob.Game.gameUI, "GameUI/Match_Title/MyData/XuanQiu/Ball_Sort"));
        });
        Assert.True(foul);

        Match match = server.Played.Single();
        Phone winner = match.Winner.Name == "alice" ? alice : bob, loser = winner == alice ? bob : alice;
        Assert.True((bool)winner.Game.gameoverUI.transform.Find("Success").gameObject.activeSelf);
        Assert.True((bool)loser.Game.gameoverUI.transform.Find("Fail").gameObject.activeSelf);
        // The int cast truncates the decimal difference between winner and loser before it is
        // compared with RandomHb.
        Assert.Equal(match.RandomHb, (int)(server.FindUser(winner.user).Balance - server.FindUser(loser.user).Balance));
        // The loser's integral is StartIntegral less 50.
        Assert.Equal(User.StartIntegral - 50, server.FindUser(loser.user).Integral);
        winner.Run("SuccessUI.OnActive Back_Button");
        // "0.##" drops trailing zeros, e.g. 12.50 shows as "12.5", and the label must match that
        // text.
        Assert.True(Until(() => winner.Label(winner.Game.homePageUI, "Room/Title_Bg/Hongbao/Label") == server.FindUser(winner.user).Balance.ToString("0.##")));

        // the activity red-packet match pairs them the same way, and its red packet goes to the winner
        loser.Run("FailUI.OnActive Back_Button");
        // The balance is taken before the activity match; bob gives up, and Played[1] is that
        // second match.
        decimal balance = server.FindUser("alice").Balance;
        QuickMatch("matchActivityHongBao");
        GiveUp(bob);
        Assert.True(Until(() => Over(alice) && Over(bob) && (bool)alice.Game.gameoverUI.transform.Find("Success").gameObject.activeSelf));
        Assert.Equal(balance + server.Played[1].RandomHb, server.FindUser("alice").Balance);
    }
}
