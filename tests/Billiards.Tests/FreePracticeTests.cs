using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FreePracticeTests : ServerTest
{
    [Fact]
    public void StrikeOnTheRackMovesBallsUntilTheyStopAndQuitGoesHome()
    {
        server.StartQy();   // the bound cue's address is asked after each login
        Start("carol");
        host.Wait(4);
        server.FindUser("carol").GuidanceDone = true;
        int errors = 0;
        Engine.onError = (e, where) => errors++;
        LogIn("carol");   // logged in, the login's match settings left in the game model
        Assert.True(Until(() => Game.homePageUI.activeInHierarchy && HomeLabel("Room/Title_Bg/Gold/Label") == "1000"));
        host.pace = 0;
        host.Run("OnClick.UIActive FreeGame_Button");
        host.Wait(1);
        GameFactory game = GameFactory.GetInstance();
        Assert.Equal(16, game.ballDic.Count);
        Assert.Equal(0, errors);   // the first free game after launch runs InitGame.reStart to its end

        // Ball in hand: touch the cue ball and let go, then the cue is shown behind it.
        Vector3 ball = Camera.main.WorldToScreenPoint(game.ballDic[0].transform.position);
        host.Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {0} {1}", ball.x, ball.y));
        Assert.True(game.cueObj.activeSelf);
        Vector3 cueBallBefore = game.ballDic[0].transform.position;
        var before = game.ballDic.ToDictionary(b => b.Key, b => b.Value.transform.position);

        host.Wait(0.5f);
        host.Run("drag 640 200 640 0");
        host.Wait(10);

        Assert.NotEqual(cueBallBefore, game.ballDic[0].transform.position);
        Assert.Contains(game.ballDic.Concat(game.ballDicRemove), b => b.Key != 0 && b.Value.transform.position != before[b.Key]);
        Assert.All(game.ballDic.Values, b => Assert.Equal(0, Formula.lineSpeed(b.GetComponent<Ball>().ballModel.lineDirection)));
        Assert.Equal(PlayMode.ChooseBall, game.playMode);
        Assert.True(game.cueObj.activeSelf);
        host.Run("GamePlayUI.UIActive Rotate_Button");   // the spin picker grows to full size
        host.Wait(0.5f);
        Assert.Equal(Vector3.one, game.gameUI.GetComponent<RotateBall>().rotateObj.transform.localScale);

        host.Run("OnClick.UIActive Quit_Button");
        Assert.True(Until(() => game.homePageUI.activeInHierarchy));
    }

    [Fact]
    public void RollingBallsMeetWhateverTheirNumbersAndHeadings()
    {
        server.Stop();   // offline practice
        host.pace = 0;
        Start("carol");
        host.Wait(4);
        host.Run("OnClick.UIActive FreeGame_Button");
        host.Wait(1);
        GameFactory game = GameFactory.GetInstance();
        Vector3 ball = Camera.main.WorldToScreenPoint(game.ballDic[0].transform.position);
        host.Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {0} {1}", ball.x, ball.y));
        void Roll(int n, float x, float z, float vx, float vz)
        {
            game.ballDic[n].transform.position = new Vector3(x, Config.ballHigh, z);
            game.ballDic[n].GetComponent<Ball>().ballModel.lineDirection = new Vector3(vx, 0, vz);
        }
        // ball 5 rolls at ball 3, a lower number, at rest; the cue ball and ball 6 meet rolling diagonally at one speed
        Roll(3, 0, 0.3f, 0, 0);
        Roll(5, -0.13f, 0.3f, 3, 0);
        Roll(0, -0.15f, -0.55f, 2, 2);
        Roll(6, 0.15f, -0.55f, -2, 2);
        host.Wait(0.2f);
        Assert.True(game.ballDic[5].transform.position.x < game.ballDic[3].transform.position.x);   // not through each other
        Assert.True(game.ballDic[0].transform.position.x < game.ballDic[6].transform.position.x);
    }
}
