/*
 * Drives two phones through real matches on the in-process server and checks the screens that
 * follow from them: the match history, an unseen result shown at the next login, the opponent's
 * statistics and the follow list. BobGivesUpAMatch leaves one finished match on the server with
 * both phones back home, and each test plays its next quick match on top of that record. Rows
 * lists the rows under a scroll view's Grid, and the history and follow checks count and read
 * them. Every check of server data waits in Until, because the replies reach the screens only as
 * frames run.
 */
using System.Linq;
using Xunit;

public class PlayerInfoTests : TwoPhones
{
    /// <summary>
    /// Enumerating a Transform yields its direct children, so the array has one entry per row under
    /// list/Grid; it is a snapshot, which is why callers query it again inside Until.
    /// </summary>
    static dynamic[] Rows(Phone p, string list) { return ((System.Collections.IEnumerable)p.Game.scrollView.transform.Find(list + "/Grid")).Cast<dynamic>().ToArray(); }

    /// <summary>A quick match that bob gives up; both go home.</summary>
    void BobGivesUpAMatch()
    {
        QuickMatch();
        GiveUp(bob);
        // Over checks each phone's gameover UI; the back buttons below are pressed only once both
        // screens are up.
        Assert.True(Until(() => Over(alice) && Over(bob)));
        alice.Run("SuccessUI.OnActive Back_Button");
        bob.Run("FailUI.OnActive Back_Button");
    }

    [Fact]
    public void PlayedMatchesAreTheHistoryAndAnUnseenResultComesAtTheNextLogin()
    {
        BobGivesUpAMatch();
        QuickMatch();
        GiveUp(alice);
        // Only alice's frames run here, so bob's phone never receives the result while this match
        // ends; the 200 frames bound the wait.
        for (int i = 0; i < 200 && !Over(alice); i++) alice.Frame();   // bob's phone is off: he has not seen that he won
        // Restarting bob's phone is his next login, and the win he missed comes up as the
        // HBSuccess screen.
        bob.Start();
        Assert.True(Until(() => (bool)bob.Game.gameoverUI.transform.Find("HBSuccess").gameObject.activeSelf));
        Assert.False((bool)bob.Game.gameoverUI.transform.Find("HBSuccess/Three_Win").gameObject.activeSelf);   // its OnEnable ran through

        alice.Run("FailUI.OnActive Back_Button");
        alice.Run("HomePageOnClick.UIActive Head_Button");
        alice.Run("PlayerInfoUI.OnActive History_Toggle");
        // Two matches were played, so two rows: rows[0] is the match alice gave up and shows her
        // loss of 50, and rows[1] is the first match, whose label carries Played[0].RandomHb with
        // two decimals, e.g. 3 gives "+3.00".
        Assert.True(Until(() => Rows(alice, "History").Length == 2));
        dynamic[] rows = Rows(alice, "History");   // the latest first
        Assert.All(rows, r => Assert.Equal("bob", alice.Label(r, "Player_Name")));
        Assert.Equal("积分-50", alice.Label(rows[0], "Result_Data/Result_Label"));
        Assert.Equal("红包+" + server.Played[0].RandomHb + ".00", alice.Label(rows[1], "Result_Data/Result_Label"));

        // the mode panel's red-packet button, and the result screen's again button, start the quick match once the integral pays for it
        alice.Run("PlayerInfoUI.OnActive InfoBack_Button");
        alice.Run("HomePageOnClick.UIActive MyRoom_Button");
        alice.Run("FriendPKUI.OnActive Back_Button");
        alice.Run("HomePageOnClick.UIActive HBGame_Button");
        // With the integral alice has left, the red-packet button shows NeedMoreIntegral instead
        // of matching; setting both users to 50 on the server is then enough for the matches
        // below.
        Assert.True(Until(() => (bool)alice.Game.buyToApp.transform.Find("NeedMoreIntegral").gameObject.activeSelf));
        server.FindUser("alice").Integral = server.FindUser("bob").Integral = 50;
        bob.Run("HBSucessUI.OnActive AgainGame_Button");
        Assert.True(Until(() => (bool)bob.Game.homePageUI.transform.Find("Matching").gameObject.activeSelf && !(bool)bob.Game.gameoverUI.activeSelf));
        alice.Run("HomePageOnClick.UIActive HBGame_Button");
        Assert.True(Until(() => (bool)alice.Game.gameUI.activeSelf && (bool)bob.Game.gameUI.activeSelf));
    }

    [Fact]
    public void AliceSeesBobsStatisticsFollowsHimAndUnfollows()
    {
        BobGivesUpAMatch();
        QuickMatch();
        alice.Run("GamePlayUI.UIActive OtherHead_Button");
        // After the single match bob gave up, his figures are 100% escapes, 0% wins and 1 match;
        // the escape label is awaited because the statistics come from the server.
        Assert.True(Until(() => alice.Label(alice.Game.otherUI, "PlayerInfo/Battleinfo/EscapePro/Num_Label") == "100%"));
        Assert.Equal("bob", alice.Label(alice.Game.otherUI, "PlayerInfo/Title/PlayerData/UserName"));
        Assert.Equal("0%", alice.Label(alice.Game.otherUI, "PlayerInfo/Battleinfo/WinPro/Num_Label"));
        Assert.Equal("1", alice.Label(alice.Game.otherUI, "PlayerInfo/Battleinfo/ScenePro/Num_Label"));
        alice.Run("PlayerInfoUI.OnActive InfoBack_Button");

        // Bob gives up the second match so that alice reaches the success screen, which carries
        // the Follow_Button.
        GiveUp(bob);
        Assert.True(Until(() => Over(alice) && Over(bob)));
        alice.Run("SuccessUI.OnActive Follow_Button");
        Assert.True(Until(() => Toasting(alice, StringConfig.followSuccess)));
        alice.Run("SuccessUI.OnActive Back_Button");
        alice.Run("HomePageOnClick.UIActive Head_Button");
        alice.Run("PlayerInfoUI.OnActive Follow_Toggle");
        Assert.True(Until(() => Rows(alice, "Follow").Length == 1));
        Assert.Equal("bob", alice.Label(Rows(alice, "Follow")[0], "Name_Label"));
        // The row's object is found by the followed player's name, so the path begins with bob.
        alice.Run("click bob/Cancel_Button");
        Assert.True(Until(() => Rows(alice, "Follow").Length == 0 && Toasting(alice, StringConfig.dontFollowSuccess)));
        // Unfollowing also empties the server's record, not just the list on screen.
        Assert.Empty(server.FindUser("alice").Follows);
    }
}
