// Base of the tests of a shot's judge: the game started offline on its racked table, the players
// "me" and "other"; a shot is given by the ball the cue ball met first and the balls that left the table.
using System;
using System.IO;
using Xunit;

public abstract class OfflineJudge : IDisposable
{
    protected readonly GameFactory game;
    protected readonly GamePlayModel model;

    protected OfflineJudge()
    {
        Host host = new Host { pace = 0, output = new StringWriter() };
        host.Start("carol", "t", Path.Combine(Path.GetTempPath(), "billiards-" + Guid.NewGuid()));
        host.Wait(4);
        game = GameFactory.GetInstance();
        model = game.gamePlayModel;
        game.playerModel.uid = "me";
        game.playerModelAnother.uid = "other";
        model.serveCueBall = true;   // past the break
    }

    public void Dispose() { game.toastString.Clear(); }   // the judges' toasts are not left for the next start

    /// <summary>Judges a shot: the balls that left the table are moved to ballDicRemove, as Ball.FixedUpdate does. True when a CHANGE was sent.</summary>
    protected bool Judge(Action endStrike, int? first, params int[] gone)
    {
        model.collisionBall = first.HasValue ? game.ballDic[first.Value] : null;
        foreach (int n in gone)
        {
            model.potBall.Add(game.ballDic[n]);
            if (n == 0) continue;
            game.ballDicRemove.Add(n, game.ballDic[n]);
            game.ballDic.Remove(n);
        }
        int frame = model.gameFrame;
        endStrike();
        Assert.Empty(model.potBall);   // reset for the next shot
        return model.gameFrame > frame;
    }
}
