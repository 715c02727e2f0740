using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The judge of one's own 8-ball shot (PotStrike; the other's, PotAnother, on the break), on the racked table of the game offline.</summary>
public class PotStrikeTests : OfflineJudge
{
    bool Judge(int? first, params int[] gone) { return Judge(game.potStrike.EndStrike, first, gone); }

    void Clear(PoolEightBallSort group)
    {
        foreach (int n in game.ballDic.Where(b => b.Value.GetComponent<Ball>().ballModel.ballType == group).Select(b => b.Key).ToList())
        {
            game.ballDicRemove.Add(n, game.ballDic[n]);
            game.ballDic.Remove(n);
        }
    }

    [Fact]
    public void BreakGoesOnAfterAPotAndGivesBallInHandBehindTheLineWithoutContact()
    {
        model.serveCueBall = false;
        Assert.True(Judge(1, 9));
        Assert.Equal(Change.GoOn, game.change);
        Assert.Equal(PoolEightBallSort.Null, game.playerModel.sort);   // no group on the break

        model.serveCueBall = false;
        Assert.True(Judge(null));
        Assert.Equal(Change.LineFreeBall, game.change);
        Assert.Equal(new Vector3(-1.2f, Config.ballHigh, 0), game.ballDic[0].transform.position);

        model.serveCueBall = false;
        Assert.True(Judge(2));
        Assert.Equal(Change.Common, game.change);

        model.serveCueBall = false;
        Assert.True(Judge(2, 3, 0));   // the cue ball went too
        Assert.Equal(Change.LineFreeBall, game.change);
    }

    [Fact]
    public void BlackOnTheBreakIsPutBackAndNoTurnChangeIsSent()
    {
        model.serveCueBall = false;
        model.potBall.Add(game.ballDic[8]);          // in a pocket: still in ballDic
        Assert.False(Judge(1));
        Assert.True(model.putBlackBall);
        Assert.Equal(new Vector3(0.7f, Config.ballHigh, 0), game.ballDic[8].transform.position);
        Assert.Equal("", model.winnerUsercode);

        foreach (System.Action endStrike in new System.Action[] { game.potStrike.EndStrike, game.potAnother.EndStrike })
        {
            model.serveCueBall = false;
            model.potBall.Add(game.ballDic[8]);      // the cue ball went in after it: ball in hand behind the line
            Assert.False(Judge(endStrike, 1, 0));
            Assert.Equal(Change.LineFreeBall, game.change);
        }
    }

    [Fact]
    public void FoulsGiveTheOtherBallInHand()
    {
        Assert.True(Judge(null));                    // no ball met
        Assert.Equal(Change.FreeBall, game.change);
        Assert.True(Judge(3, 3, 0));                 // cue ball off the table
        Assert.Equal(Change.FreeBall, game.change);
        Assert.True(Judge(4));                       // no pot and no cushion (there are none)
        Assert.Equal(Change.FreeBall, game.change);
        game.playerModel.sort = PoolEightBallSort.StripeBall;
        Assert.True(Judge(5, 9));                    // the other group met first
        Assert.Equal(Change.FreeBall, game.change);
        model.lineFreeRuleBool = true;               // ball in hand behind the line met a ball behind it
        Assert.True(Judge(10, 10));
        Assert.Equal(Change.FreeBall, game.change);
    }

    [Fact]
    public void FirstLegalPotChoosesTheGroup()
    {
        Assert.True(Judge(2, 2));
        Assert.Equal(PoolEightBallSort.SolidBall, game.playerModel.sort);
        Assert.Equal(Change.GoOn, game.change);

        game.playerModel.sort = PoolEightBallSort.Null;
        Assert.True(Judge(3, 11));                   // one group met, the other potted: no group
        Assert.Equal(PoolEightBallSort.Null, game.playerModel.sort);
        Assert.Equal(Change.Common, game.change);

        Assert.True(Judge(12, 4, 13));               // both groups potted: the one met first
        Assert.Equal(PoolEightBallSort.StripeBall, game.playerModel.sort);
        Assert.Equal(Change.GoOn, game.change);
    }

    [Fact]
    public void OwnGroupGoesOnOtherwiseTheTurnPasses()
    {
        game.playerModel.sort = PoolEightBallSort.SolidBall;
        Assert.True(Judge(6, 6, 14));
        Assert.Equal(Change.GoOn, game.change);
        Assert.True(Judge(7, 15));
        Assert.Equal(Change.Common, game.change);
    }

    [Fact]
    public void BlackMetFirstWithoutAPotIsAFoulUntilItIsTheLastBall()
    {
        game.playerModel.sort = PoolEightBallSort.SolidBall;
        model.edgeBallNum.Add(game.ballDic[8]);
        Assert.True(Judge(8));
        Assert.Equal(Change.FreeBall, game.change);
        Clear(PoolEightBallSort.SolidBall);
        model.edgeBallNum.Add(game.ballDic[8]);
        Assert.True(Judge(8));
        Assert.Equal(Change.Common, game.change);
    }

    [Fact]
    public void BlackPottedWinsOnlyMetFirstWithoutTheCueBallAndTheGroupCleared()
    {
        GameObject eight = game.ballDic[8];
        void Back() { game.ballDicRemove.Remove(8); game.ballDic[8] = eight; model.winnerUsercode = ""; }
        Assert.False(Judge(8, 8));                   // no group yet: lost
        Assert.Equal("other", model.winnerUsercode);
        Back();
        game.playerModel.sort = PoolEightBallSort.SolidBall;
        Assert.False(Judge(8, 8));                   // solids left: lost
        Assert.Equal("other", model.winnerUsercode);
        Clear(PoolEightBallSort.SolidBall);
        Back();
        Assert.False(Judge(8, 8, 0));                // with the cue ball: lost
        Assert.Equal("other", model.winnerUsercode);
        Back();
        Assert.False(Judge(9, 8));                   // another ball met first: lost
        Assert.Equal("other", model.winnerUsercode);
        Back();
        Assert.False(Judge(8, 8));
        Assert.Equal("me", model.winnerUsercode);
        Assert.True(model.eightBallEnter);
    }
}
