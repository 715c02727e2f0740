using System;
using System.IO;
using com.example.smart_android;
using Server;
using UnityEngine;
using Xunit;

public class StartAndLoginTests : IDisposable
{
    readonly GameServer server = new GameServer { Log = TextWriter.Null };
    readonly Host host = new Host { pace = 1, output = new StringWriter() };

    public StartAndLoginTests() { GameSmartFoxAndroid.serverPort = server.Start(0).ToString(); }
    public void Dispose() { server.Stop(); }

    void Start(string user, string token)
    {
        host.Start(user, token, Path.Combine(Path.GetTempPath(), "billiards-" + Guid.NewGuid()));
    }

    /// <summary>Runs frames until the condition holds, at most ten seconds.</summary>
    bool Until(Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++) host.Wait(0.1f);
        return done();
    }

    static string Label(string path) { return GameFactory.GetInstance().homePageUI.transform.Find(path).GetComponent<UILabel>().text; }

    [Fact]
    public void StartsOfflineOnTheHomePageWithTheDisconnectNotice()
    {
        server.Stop();
        Start("alice", "t");
        host.Wait(1);
        Assert.True(GameObject.Find("LoadingUI").transform.Find("ProgressBar").GetComponent<UIProgressBar>().value > 0);
        Assert.Equal("alice", GameFactory.GetInstance().playerModel.gameUserName);
        host.Wait(3);
        Assert.True(GameFactory.GetInstance().homePageUI.activeInHierarchy);
        Assert.True(GameFactory.GetInstance().disConnectLogo.activeInHierarchy);
    }

    [Fact]
    public void NewPlayerLogsInWithTheServersBalancesAndGetsTheTutorial()
    {
        Start("alice", "t");
        host.Wait(4);
        PlayerModel me = GameFactory.GetInstance().playerModel;
        Assert.True(GameFactory.GetInstance().gamePlayModel.loginNetWork);
        Assert.Equal(new object[] { "alice", "alice", 1000, 500, 100f }, new object[] { me.playerName, me.uid, me.gold, me.silver, me.integral });
        Assert.True(GameFactory.GetInstance().noviceCourse.activeInHierarchy);
    }

    [Fact]
    public void EmptyTokenIsRefusedAndThePlayerIsTold()
    {
        Start("bob", "");
        Assert.True(Until(() => GameFactory.GetInstance().toastUI.GetComponent<UILabel>().text == StringConfig.loginFail));
        Assert.False(GameFactory.GetInstance().gamePlayModel.loginNetWork);
    }

    [Fact]
    public void BalancesAreKeptAcrossLoginsAndWorldNoticesReachTheHomePage()
    {
        Start("carol", "t");
        host.Wait(4);
        User carol = server.FindUser("carol");
        carol.Gold = 1234;
        carol.GuidanceDone = true;
        Start("carol", "t");
        host.Wait(4);
        Assert.True(GameFactory.GetInstance().homePageUI.activeInHierarchy);
        Assert.Equal("1234", Label("Room/Title_Bg/Gold/Label"));
        server.Notice("hello");
        Assert.True(Until(() => GameFactory.GetInstance().otherUI.transform.Find("WorldNotice/Label").GetComponent<UILabel>().text == "hello"));
    }
}
