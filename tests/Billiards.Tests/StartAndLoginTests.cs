/*
 * Launches the game through the host, with and without the server, and checks the offline start, a
 * new player's starting balances, refusal of an empty token, and balances kept across logins.
 */
using Server;
using UnityEngine;
using Xunit;

public class StartAndLoginTests : ServerTest
{
    [Fact]
    public void StartsOfflineOnTheHomePageWithTheDisconnectNotice()
    {
        // With the server stopped, loading still progresses and the home page comes up with the
        // disconnect logo.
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
    public void NewPlayerLogsInWithTheServersBalances()
    {
        Start("alice", "t");
        host.Wait(4);
        PlayerModel me = GameFactory.GetInstance().playerModel;
        Assert.True(GameFactory.GetInstance().gamePlayModel.loginNetWork);
        // Boxing the values into object arrays compares all five at once; 100f is needed because a
        // boxed float never equals a boxed int.
        Assert.Equal(new object[] { "alice", "alice", 1000, 500, 100f }, new object[] { me.playerName, me.uid, me.gold, me.silver, me.integral });
    }

    [Fact]
    public void EmptyTokenIsRefusedAndThePlayerIsTold()
    {
        // An empty token produces the login-fail toast and no network login.
        Start("bob", "");
        Assert.True(Until(() => GameFactory.GetInstance().toastString.Contains(StringConfig.loginFail)));
        Assert.False(GameFactory.GetInstance().gamePlayModel.loginNetWork);
    }

    [Fact]
    public void BalancesAreKeptAcrossLogins()
    {
        Start("carol", "t");
        host.Wait(4);
        User carol = server.FindUser("carol");
        // Gold changed on the server between logins shows on the home page after the next login;
        // GuidanceDone sends it there.
        carol.Gold = 1234;
        carol.GuidanceDone = true;
        Start("carol", "t");
        host.Wait(4);
        Assert.True(GameFactory.GetInstance().homePageUI.activeInHierarchy);
        Assert.Equal("1234", HomeLabel("Room/Title_Bg/Gold/Label"));
    }
}
