/*
 * Drives two phones through friend PKs: alice creates a room, bob joins by the number shown on her
 * screen, the chooser picks a mode, and the match is played to its end and checked against the one
 * match the server records. Both then go home and meet again, this time with bob picking and alice
 * shown the mode. The phones' game state is read through dynamic access, hence the casts.
 */
using System.Linq;
using System.Threading;
using Server;
using Xunit;

public class FriendPkTests : TwoPhones
{
    /// <summary>
    /// True only when the home page itself is active and the named panel under it is active too, so
    /// a panel left on under a hidden home page does not count.
    /// </summary>
    static bool Shown(Phone p, string panel) { return (bool)p.Game.homePageUI.activeSelf && (bool)p.Game.homePageUI.transform.Find(panel).gameObject.activeSelf; }

    [Fact]
    public void FriendJoinsByNumberAndTheyPlayTheRoundsTheCreatorChose()
    {
        server.FindUser("alice").Gold = 0;   // the room costs silver (expend_pk), of which she has enough
        void Meet()
        {
            alice.Run("RoomList.OnActive CreateRoom_Button");
            alice.Run("NewCreateRoomUI.OnActive FriendPK_Toggle");
            alice.Run("NewCreateRoomUI.OnActive CreateRoom_Button");
            Assert.True(Until(() => (bool)alice.Game.gameUI.activeSelf));
            // The room number is the creator's user code on the server; her waiting label must be
            // the room name followed by it, and bob types that same number to join.
            string number = server.FindUser("alice").UserCode;
            Assert.Equal(StringConfig.roomName + number, alice.Label(alice.Game.gameUI, "GameUI/Match_Title/WaitOther_Label"));

            bob.Run("RoomList.OnActive SearchRoom_Button");
            bob.Run("input InputRoomNum " + number);
            bob.Run("NewCreateRoomUI.OnActive JoinRoom_Button");
            Assert.True(Until(() => Shown(alice, "ChooseMode") && Shown(bob, "ChooseMode")));   // the count-down
        }
        void ModeShownTwoSeconds(Phone p)
        {
            // A condition that is never true makes Until a plain wait of 1.5 s; the mode panel
            // must still be up then, and the game screen must follow within a second.
            Until(() => false, 1.5f);
            Assert.True(Shown(p, "GameModeShow"));
            Assert.True(Until(() => (bool)p.Game.gameUI.activeSelf, 1));
        }
        Meet();
        alice.Run("ChooseMode.UIActive Mode2");
        Assert.True(Until(() => Shown(alice, "GameModeShow") && Shown(bob, "GameModeShow")));
        // bob's model must hold mode "3" for the Mode2 that alice picked.
        Assert.Equal("3", (string)bob.Game.gamePlayModel.gameMode);
        ModeShownTwoSeconds(alice);
        Thread.Sleep(3500);   // the server tells who breaks a moment later
        Assert.True(Until(() => Batter(alice) && bob.Game.playerType.ToString() == "Match" && !(bool)alice.Game.homePageUI.activeSelf));

        PlayToTheEnd(s => { });
        // Exactly one match is recorded: three rounds, ended when one player reached two wins.
        Match match = server.Played.Single();
        Assert.Equal(3, match.Rounds);
        Assert.Equal(2, match.Wins.Max());
        Phone winner = match.Winner.Name == "alice" ? alice : bob;
        Assert.True((bool)winner.Game.gameoverUI.transform.Find("Success").gameObject.activeSelf);

        // back home they stay there; in the next PK bob picks, and alice (who picked last time) is shown the mode
        winner.Run("SuccessUI.OnActive Back_Button");
        (winner == alice ? bob : alice).Run("FailUI.OnActive Back_Button");
        // Waits three seconds so that a late return to the game screen would be seen.
        Until(() => false, 3);
        Assert.True((bool)alice.Game.homePageUI.activeSelf && !(bool)alice.Game.gameUI.activeSelf);
        Meet();
        bob.Run("ChooseMode.UIActive Mode1");
        Assert.True(Until(() => Shown(alice, "GameModeShow")));
        ModeShownTwoSeconds(alice);
    }
}
