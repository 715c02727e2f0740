// Base of the tests that run the game against the server stand-in in this process, on a free port.
using System;
using System.IO;
using com.example.smart_android;
using Server;
using Xunit;

public abstract class ServerTest : IDisposable
{
    protected readonly GameServer server = new GameServer { Log = TextWriter.Null };
    protected readonly Host host = new Host { pace = 1, output = new StringWriter() };

    protected ServerTest() { GameSmartFoxAndroid.serverPort = server.Start(0).ToString(); }
    /// <summary>What the game keeps across its starts in this process is cleared, as a new process would have none: the tutorial flag, AR, the toasts.</summary>
    public virtual void Dispose()
    {
        server.Stop();
        Game.isNovice = false;
        Game.isARMode = false;
        Game.toastString.Clear();
    }

    protected void Start(string user, string token = "t")
    {
        host.Start(user, token, Path.Combine(Path.GetTempPath(), "billiards-" + Guid.NewGuid()));
    }

    /// <summary>Launches the game for the user and waits for his login (the server's user attributes taken).</summary>
    protected void LogIn(string user)
    {
        Start(user);
        host.Wait(0.5f);   // scene 0 made a new player model
        Assert.True(Until(() => server.FindUser(user) != null && Game.playerModel.userCode == server.FindUser(user).UserCode));
    }

    /// <summary>Runs frames until the condition holds, at most ten seconds.</summary>
    protected bool Until(Func<bool> done)
    {
        for (int i = 0; i < 100 && !done(); i++) host.Wait(0.1f);
        return done();
    }

    protected static GameFactory Game { get { return GameFactory.GetInstance(); } }
    protected static string HomeLabel(string path) { return Game.homePageUI.transform.Find(path).GetComponent<UILabel>().text; }
}
