using System;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

/// <summary>Two phones on one server: the red-packet quick match, played to its end.</summary>
public class QuickMatchTests : IDisposable
{
    readonly GameServer server = new GameServer { Log = System.IO.TextWriter.Null };
    readonly Phone alice, bob;

    public QuickMatchTests()
    {
        int port = server.Start(0);
        alice = new Phone("alice", port);
        bob = new Phone("bob", port);
        Assert.True(Until(() => server.FindUser("alice") != null && server.FindUser("bob") != null));
        server.FindUser("alice").GuidanceDone = server.FindUser("bob").GuidanceDone = true;   // both past the tutorial
        alice.Start();
        bob.Start();
        Assert.True(Until(() => (bool)alice.Game.gamePlayModel.loginNetWork && (bool)bob.Game.gamePlayModel.loginNetWork && (bool)bob.Game.homePageUI.activeSelf));
    }
    public void Dispose() { server.Stop(); }

    /// <summary>Runs both phones' frames until the condition holds, at most `seconds` of game time.</summary>
    bool Until(Func<bool> done, float seconds = 20)
    {
        for (float t = 0; t < seconds && !done(); t += 0.025f) { alice.Frame(); bob.Frame(); }
        return done();
    }

    static bool Batter(Phone p) { return p.Game.playerType.ToString() == "Batter"; }
    static bool Settled(Phone p) { return !(bool)p.Game.gamePlayModel.change && p.Game.playMode.ToString() == "ChooseBall"; }
    static bool Over(Phone p) { return (bool)p.Game.gameoverUI.activeSelf; }

    [Fact]
    public void TwoPlayersMeetAndPlayTurnsToGameOver()
    {
        alice.Run("HomePageOnClick.matchHongBao");
        Until(() => false, 0.5f);
        bob.Run("HomePageOnClick.matchHongBao");
        Assert.True(Until(() => (bool)alice.Game.gameUI.activeSelf && (bool)bob.Game.gameUI.activeSelf));
        Until(() => false, 1);
        Assert.Equal("bob", alice.Label(alice.Game.gameUI, "GameUI/Match_Title/OtherData/UserName"));
        Assert.Equal("alice", bob.Label(bob.Game.gameUI, "GameUI/Match_Title/OtherData/UserName"));
        Assert.True(Batter(alice) && !Batter(bob));   // alice waited first: priority names her

        bool foul = false, groups = false;
        for (int turn = 0; turn < 30 && !Over(alice); turn++)
        {
            Phone shooter = Batter(alice) ? alice : bob;
            shooter.PlayTurn();
            Until(() => Over(alice) && Over(bob) || Settled(alice) && Settled(bob) && Batter(alice) != Batter(bob) && (string)alice.Game.gamePlayModel.changeObjectString != "", 40);
            Until(() => false, 3.5f);   // the turn change has reached both
            if (Over(alice)) break;
            // the other phone replayed the shot: the balls lie where they lie for the striker
            Assert.Equal(alice.Table().Keys, bob.Table().Keys);
            Assert.All(alice.Table(), b => Assert.True((b.Value - bob.Table()[b.Key]).magnitude < 1e-3f));
            foul |= shooter.Game.change.ToString() == "FreeBall";
            groups |= alice.Game.playerModel.sort.ToString() != "Null";
            if (groups) Assert.StartsWith("sort_", bob.Sprite(bob.Game.gameUI, "GameUI/Match_Title/MyData/XuanQiu/Ball_Sort"));
        }
        Assert.True(Until(() => Over(alice) && Over(bob)));
        Assert.True(foul);

        Match match = server.Played.Single();
        Phone winner = match.Winner.Name == "alice" ? alice : bob, loser = winner == alice ? bob : alice;
        Assert.True((bool)winner.Game.gameoverUI.transform.Find("Success").gameObject.activeSelf);
        Assert.True((bool)loser.Game.gameoverUI.transform.Find("Fail").gameObject.activeSelf);
        Assert.Equal(match.RandomHb, (int)(server.FindUser(winner.user).Balance - server.FindUser(loser.user).Balance));
        Assert.Equal(User.StartIntegral - 50, server.FindUser(loser.user).Integral);
        winner.Run("SuccessUI.OnActive Back_Button");
        Assert.True(Until(() => winner.Label(winner.Game.homePageUI, "Room/Title_Bg/Hongbao/Label") == server.FindUser(winner.user).Balance.ToString("0.##")));
    }
}
