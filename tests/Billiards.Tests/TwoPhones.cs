// Base of the tests with two players on one server (the server in this process on a free port,
// each player a Phone), both past the tutorial and on the home page.
using System;
using System.IO;
using System.Linq;
using Server;
using Xunit;

public abstract class TwoPhones : IDisposable
{
    protected readonly GameServer server = new GameServer { Log = TextWriter.Null };
    protected readonly Phone alice, bob;
    protected Phone carol;   // a third player, where a test starts one

    protected TwoPhones()
    {
        int port = server.Start(0);
        alice = new Phone("alice", port);
        bob = new Phone("bob", port);
        Assert.True(Until(() => server.FindUser("alice") != null && server.FindUser("bob") != null));
        server.FindUser("alice").GuidanceDone = server.FindUser("bob").GuidanceDone = true;
        alice.Start();
        bob.Start();
        // logged in, and the own-room check done (the lobby's create button set)
        Assert.True(Until(() => Home(alice) && Home(bob)));
    }
    public void Dispose() { server.Stop(); }

    static bool Home(Phone p) { return (bool)p.Game.gamePlayModel.loginNetWork && p.Sprite(p.Game.homePageUI, "Room/CreateRoom_Button/Background") == "button_establish"; }

    /// <summary>Runs both phones' frames until the condition holds, at most `seconds` of game time.</summary>
    protected bool Until(Func<bool> done, float seconds = 20)
    {
        for (float t = 0; t < seconds && !done(); t += 0.025f) { alice.Frame(); bob.Frame(); carol?.Frame(); }
        return done();
    }

    /// <summary>Both start the red-packet quick match (or the home page's other match, such as matchActivityHongBao), alice first, and are paired.</summary>
    protected void QuickMatch(string match = "matchHongBao")
    {
        alice.Run("HomePageOnClick." + match);
        Until(() => false, 0.5f);
        bob.Run("HomePageOnClick." + match);
        Assert.True(Until(() => (bool)alice.Game.gameUI.activeSelf && (bool)bob.Game.gameUI.activeSelf));
        Until(() => false, 1);
    }

    protected static void GiveUp(Phone p) { p.Run("OnClick.UIActive Quit_Button"); p.Run("GameGiveUpUI.OnActive GiveUp_Button"); }
    protected static bool Toasting(Phone p, string text) { return ((System.Collections.IEnumerable)p.Game.toastString).Cast<string>().Contains(text); }
    protected static bool Batter(Phone p) { return p.Game.playerType.ToString() == "Batter"; }
    protected static bool Over(Phone p) { return (bool)p.Game.gameoverUI.activeSelf; }
    static bool Settled(Phone p) { return !(bool)p.Game.gamePlayModel.change && p.Game.playMode.ToString() == "ChooseBall"; }

    /// <summary>Plays turns (Phone.PlayTurn) until the game is over; after each the other phone has replayed the shot, so both tables are alike.</summary>
    protected void PlayToTheEnd(Action<Phone> afterTurn, int firstStrike = -100)
    {
        for (int turn = 0; turn < 60 && !Over(alice); turn++)
        {
            Phone shooter = Batter(alice) ? alice : bob;
            shooter.PlayTurn(turn == 0 ? firstStrike : -100);
            Until(() => Over(alice) && Over(bob) || Settled(alice) && Settled(bob) && Batter(alice) != Batter(bob) && (string)alice.Game.gamePlayModel.changeObjectString != "", 40);
            for (int i = 0; i < 140; i++) { alice.Frame(); bob.Frame(); carol?.Frame(); System.Threading.Thread.Sleep(2); }   // the turn change has reached both
            if (Over(alice)) break;
            Assert.Equal(alice.Table().Keys, bob.Table().Keys);
            Assert.All(alice.Table(), b => Assert.True((b.Value - bob.Table()[b.Key]).magnitude < 1e-3f));
            afterTurn(shooter);
        }
        Assert.True(Until(() => Over(alice) && Over(bob)));
    }
}
