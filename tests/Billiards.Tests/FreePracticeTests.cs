using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FreePracticeTests
{
    [Fact]
    public void StrikeOnTheRackMovesBallsUntilTheyStop()
    {
        int errors = 0;
        Engine.onError = (e, where) => errors++;
        Host host = new Host { pace = 0, output = new StringWriter() };
        host.Start("carol", "t", Path.Combine(Path.GetTempPath(), "billiards-" + Guid.NewGuid()));
        host.Wait(4);
        host.Run("OnClick.UIActive FreeGame_Button");
        host.Wait(1);
        GameFactory f = GameFactory.GetInstance();
        Assert.Equal(16, f.ballDic.Count);
        Assert.Equal(0, errors);   // the first free game after launch runs InitGame.reStart to its end

        // Ball in hand: touch the cue ball and let go, then the cue is shown behind it.
        Vector3 ball = Camera.main.WorldToScreenPoint(f.ballDic[0].transform.position);
        host.Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {0} {1}", ball.x, ball.y));
        Assert.True(f.cueObj.activeSelf);
        Vector3 cueBallBefore = f.ballDic[0].transform.position;
        var before = f.ballDic.ToDictionary(b => b.Key, b => b.Value.transform.position);

        host.Wait(0.5f);
        host.Run("drag 640 200 640 0");
        host.Wait(10);

        Assert.NotEqual(cueBallBefore, f.ballDic[0].transform.position);
        Assert.Contains(f.ballDic.Concat(f.ballDicRemove), b => b.Key != 0 && b.Value.transform.position != before[b.Key]);
        Assert.All(f.ballDic.Values, b => Assert.Equal(0, Formula.lineSpeed(b.GetComponent<Ball>().ballModel.lineDirection)));
        Assert.Equal(PlayMode.ChooseBall, f.playMode);
        Assert.True(f.cueObj.activeSelf);
    }
}
