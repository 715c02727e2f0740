using System.Linq;
using Server;
using Xunit;

/// <summary>Memory rooms in the lobby, and the 23-point game they start.</summary>
public class MemoryRoomTests : TwoPhones
{

    /// <summary>The lobby list on p's screen shows a room of that creator (RoomList.Update has built its row).</summary>
    static bool Listed(Phone p, string creator)
    {
        return !(bool)p.Game.gamePlayModel.homePageRoomList && ((System.Collections.IEnumerable)p.Game.roomList).Cast<dynamic>().Any(r => (string)r.createPlayer.uid == creator);
    }

    /// <summary>alice creates an integral 23-point room and practises in it; bob sees it in the lobby (with its cost) and joins.</summary>
    void CreateAndJoin()
    {
        alice.Run("RoomList.OnActive CreateRoom_Button");
        alice.Run("NewCreateRoomUI.OnActive Integral_Toggle");
        alice.Run("NewCreateRoomUI.OnActive Integral_TwentyThree_Toggle");
        alice.Run("NewCreateRoomUI.OnActive CreateRoom_Button");
        Assert.True(Until(() => (bool)alice.Game.gameUI.activeSelf && alice.Game.playerType.ToString() == "Free"));
        bob.Run("RoomList.showTwentyThree");
        Assert.True(Until(() => Listed(bob, "alice")));
        Assert.Equal(GameServer.Modes[0]["competition_integral_expend_gold"], bob.Label(bob.Game.scrollView, "Room/Grid/alice/Consume/Consume_Label"));
        bob.Run("click alice/JoinOtherRoom_Button");
    }

    [Fact]
    public void RefusedJoinerIsToldAndTheRoomIsGone()
    {
        alice.Run("RoomList.OnActive CreateRoom_Button");
        alice.Run("NewCreateRoomUI.OnActive CreateRoom_Button");   // red packet, the first tab
        Assert.True(Until(() => (bool)alice.Game.gameUI.activeSelf));
        alice.Run("OnClick.UIActive Quit_Button");                 // back to the home page
        bob.Run("RoomList.showHongBao");
        Assert.True(Until(() => Listed(bob, "alice")));
        bob.Run("click alice/JoinOtherRoom_Button");
        Assert.True(Until(() => (bool)alice.Game.joinMemoryRoomUI.activeSelf));   // not in the game: she is asked
        alice.Run("JoinMemoryRoomUI.OnActive Refuse_Button");
        bool told = false, toldOwner = false;
        Assert.True(Until(() => (told |= Toasting(bob, StringConfig.other_refuse)) & (toldOwner |= Toasting(alice, StringConfig.my_refuse))));
        Assert.True(Until(() => !((System.Collections.IEnumerable)bob.Game.roomList).Cast<dynamic>().Any(r => (string)r.createPlayer.uid == "alice")));
    }

    [Fact]
    public void TwentyThreeGameInTheOwnersRoomIsPlayedToItsEndAndTheRoomClosedAfter()
    {
        CreateAndJoin();
        // alice is in her room's game screen, so she receives bob at once: the 23-point game starts, alice breaking
        Assert.True(Until(() => Batter(alice) && bob.Game.playerType.ToString() == "Match" && bob.Game.gamePlayModel.gameRule.ToString() == "TwentyThreeGame"));
        Assert.Equal(User.StartGold - 100, server.FindUser("bob").Gold);
        bool scored = false;
        PlayToTheEnd(shooter =>
        {
            foreach (Phone p in new[] { alice, bob })
            {
                Phone other = p == alice ? bob : alice;
                Assert.Equal((int)other.Game.playerModel.twentyThreeFraction, (int)p.Game.playerModelAnother.twentyThreeFraction);
                Until(() => false, 2);   // the scoreboard counts up
                Assert.Equal(((int)p.Game.playerModel.twentyThreeFraction).ToString(), p.Label(p.Game.gameUI, "GameUI/TwentyThree/MyFraction_Num"));
            }
            scored |= (int)alice.Game.playerModel.twentyThreeFraction + (int)bob.Game.playerModel.twentyThreeFraction > 0;
        }, 120);
        Assert.True(scored);
        Match match = server.Played.Single();
        Phone winner = match.Winner.Name == "alice" ? alice : bob;
        Assert.True((bool)winner.Game.gameoverUI.transform.Find("Success").gameObject.activeSelf);
        Assert.Equal(User.StartGold - 100 + 100 + 80, server.FindUser(winner.user).Gold);
        foreach (Phone p in new[] { alice, bob })   // both back to the home page
            p.Run((bool)p.Game.gameoverUI.transform.Find("Success").gameObject.activeSelf ? "SuccessUI.OnActive Back_Button" : "FailUI.OnActive Back_Button");
        Assert.True(Until(() => alice.Sprite(alice.Game.homePageUI, "Room/CreateRoom_Button/Background") == "button_exit"));   // her room is still hers
        alice.Run("RoomList.OnActive CreateRoom_Button");
        Assert.True(Until(() => Toasting(alice, "房间关闭成功")));
        bob.Run("RoomList.showAllRoom");
        Assert.True(Until(() => !Listed(bob, "alice") && !(bool)bob.Game.gamePlayModel.homePageRoomList));
    }
}
