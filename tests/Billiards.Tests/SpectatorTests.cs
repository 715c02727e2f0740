/*
 * A third phone, carol, lists the running match, watches it turn by turn and sees the winner.
 * After each turn, carol's balls, apart from the cue ball, her player to move and her groups must
 * match the players' own.
 */
using System.Globalization;
using System.Linq;
using Xunit;

public class SpectatorTests : TwoPhones
{
    [Fact]
    public void CarolListsTheMatchWatchesEachTurnAndSeesTheWinner()
    {
        // Carol is created after the base constructor; once set, Until runs her frames too.
        // GuidanceDone is set before she starts so that she reaches the home page.
        carol = new Phone("carol", server.Port) { culture = new CultureInfo("de-DE") };   // comma decimals on carol's phone
        Assert.True(Until(() => server.FindUser("carol") != null));
        server.FindUser("carol").GuidanceDone = true;
        carol.Start();
        Assert.True(Until(() => (bool)carol.Game.gamePlayModel.loginNetWork && (bool)carol.Game.homePageUI.activeSelf));
        QuickMatch();

        carol.Run("HomePageOnClick.UIActive Integral_Button");
        // The match is row 0: alice on the left, bob on the right.
        Assert.True(Until(() => carol.Label(carol.Game.otherUI, "Spectator/Match/Match_Room0/RightPeople/Label") == "bob"));
        Assert.Equal("alice", carol.Label(carol.Game.otherUI, "Spectator/Match/Match_Room0/LeftPeople/Label"));
        carol.Run("SpectatorUI.OnActive Match0_Button");
        Assert.True(Until(() => carol.Label(carol.Game.spectatorUI, "GameUI/Match_Title/OtherData/UserName") == "bob"));
        Assert.Equal("Spectator", carol.Game.playerType.ToString());

        PlayToTheEnd(shooter =>
        {
            // Key 0, the cue ball, is left out; every other ball must be on both tables.
            Assert.Equal(alice.Table().Keys.Where(k => k != 0), carol.Table().Keys.Where(k => k != 0));
            Assert.Equal(Batter(alice) ? "alice" : "bob", (string)carol.Game.gamePlayModel.changeUserCode);
            Assert.Equal(alice.Game.playerModel.sort.ToString(), carol.Game.spectatorPlayerModel.sort.ToString());
        });
        string winner = server.Played.Single().Winner.Name;
        Assert.True(Until(() => (bool)carol.Game.spectatorUI.transform.Find("SpectatorGameOver").gameObject.activeSelf));
        Assert.Equal(winner, carol.Label(carol.Game.spectatorUI, "SpectatorGameOver/Winner/WinnerHead/Label"));
        carol.Run("SpectatorGameOverUI.OnActive Back_Button");
        Assert.True((bool)carol.Game.homePageUI.activeSelf);
    }
}
