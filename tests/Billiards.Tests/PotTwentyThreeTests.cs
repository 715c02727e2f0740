/*
 * Tests the 23-point judge of the offline game: each Judge call passes the first ball met and the
 * pocketed balls to an EndStrike, and the outcome is read back as game.change and
 * model.winnerUsercode. Scores and potted-ball lists live in the two player models, and Scores
 * resets both and clears the winner before each case, because the judge adds to what is already
 * there. The last-round test covers the tie-breaks in order: score, then ball count, then the
 * highest ball.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The judge of one's own 23-point shot (PotTwentyThree): the sum of the potted numbers.</summary>
public class PotTwentyThreeTests : OfflineJudge
{
    /// <summary>
    /// first is null when no ball was met; gone holds the pocketed numbers, 0 being the cue ball.
    /// Every false return in these tests comes with a winner set.
    /// </summary>
    bool Judge(int? first, params int[] gone) { return Judge(game.potTwentyThree.EndStrike, first, gone); }

    void Scores(int mine, int[] myBalls, int theirs, int[] theirBalls)
    {
        game.playerModel.twentyThreeFraction = mine;
        game.playerModel.twentyThreeList = new List<int>(myBalls);
        game.playerModelAnother.twentyThreeFraction = theirs;
        game.playerModelAnother.twentyThreeList = new List<int>(theirBalls);
        model.winnerUsercode = "";
    }

    [Fact]
    public void ExactlyTwentyThreeWinsAndMoreLoses()
    {
        // 20 + 3 is exactly 23, a win; the same start with ball 5 gives 25, which loses.
        Scores(20, new[] { 9, 11 }, 0, new int[0]);
        Assert.False(Judge(3, 3));
        Assert.Equal("me", model.winnerUsercode);
        Scores(20, new[] { 9, 11 }, 0, new int[0]);
        Assert.False(Judge(5, 5));
        Assert.Equal("other", model.winnerUsercode);

        // 21 + 2 = 23: ball 2 is both in potBall and in gone, yet it is added once and the list
        // gains a single 2.
        Scores(21, new[] { 9, 12 }, 17, new[] { 7, 10 });   // a ball reported twice counts once
        model.potBall.Add(game.ballDic[2]);
        Assert.False(Judge(2, 2));
        Assert.Equal("me", model.winnerUsercode);
        Assert.Equal(new List<int> { 9, 12, 2 }, game.playerModel.twentyThreeList);
        Scores(21, new[] { 9, 12 }, 17, new[] { 7, 10 });
        model.potBall.Add(game.ballDic[6]);
        // The opponent's judge: their 17 + 6 = 23 makes "other" the winner.
        Assert.False(Judge(game.potTwentyThreeAnother.EndStrike, 6, 6));
        Assert.Equal("other", model.winnerUsercode);
    }

    [Fact]
    public void TheScoreboardShowsTheOpponentsTwentyThreeAsFull()
    {
        game.playerModelAnother.twentyThreeFraction = 23;
        game.gameUI.GetComponent<GameUI>().twentyThreeUpDate();
        // At 23 the opponent's score shows as a word rather than the number.
        Assert.Equal("满", game.gameUI.transform.Find("GameUI/TwentyThree/OtherFraction_Num").GetComponent<UILabel>().text);
    }

    [Fact]
    public void APotGoesOnAMissPassesAndTheCueBallOrNoContactIsAFoul()
    {
        Assert.True(Judge(4, 4));
        Assert.Equal(Change.GoOn, game.change);
        Assert.Equal(new List<int> { 4 }, game.playerModel.twentyThreeList);
        // A ball in edgeBallNum counts as a cushion hit, so the miss only passes the turn; the
        // next call has none, which shows edgeBallNum does not carry over between calls.
        model.edgeBallNum.Add(game.ballDic[2]);
        Assert.True(Judge(2));
        Assert.Equal(Change.Common, game.change);
        Assert.True(Judge(2));                       // no cushion (there are none): a foul
        Assert.Equal(Change.FreeBall, game.change);
        Assert.True(Judge(6, 6, 0));                 // the cue ball went too: no points go on
        Assert.Equal(Change.FreeBall, game.change);
        // After the cue ball is pocketed it is placed at (-1.2, ballHigh, 0).
        Assert.Equal(new Vector3(-1.2f, Config.ballHigh, 0), game.ballDic[0].transform.position);
        Assert.True(Judge(null));
        Assert.Equal(Change.FreeBall, game.change);
        // None of these shots ended the game.
        Assert.Equal("", model.winnerUsercode);
    }

    [Fact]
    public void OnTheLastRoundTheJoinersMissDecidesByScoreThenBallsThenTheHighestBall()
    {
        // Setting the current round to the last round makes a miss decide the game; Miss uses
        // Judge(2) with no cushion hit.
        model.twentyThreeCurrentRound = model.twentyThreeRound;
        string Miss(int mine, int[] myBalls, int theirs, int[] theirBalls)
        {
            Scores(mine, myBalls, theirs, theirBalls);
            Judge(2);
            return model.winnerUsercode;
        }
        // Tie-breaks in order: 15 beats 12 on score; at 12 each, two balls beat one; with equal
        // counts, a highest ball of 9 beats 7; at 0 against 0 with no balls, "other" wins.
        Assert.Equal("me", Miss(15, new[] { 7, 8 }, 12, new[] { 12 }));
        Assert.Equal("other", Miss(10, new[] { 10 }, 12, new[] { 12 }));
        Assert.Equal("me", Miss(12, new[] { 5, 7 }, 12, new[] { 12 }));
        Assert.Equal("other", Miss(12, new[] { 12 }, 12, new[] { 5, 7 }));
        Assert.Equal("me", Miss(12, new[] { 3, 9 }, 12, new[] { 5, 7 }));
        Assert.Equal("other", Miss(12, new[] { 5, 7 }, 12, new[] { 3, 9 }));
        Assert.Equal("other", Miss(0, new int[0], 0, new int[0]));

        // With ownerBool set the same miss leaves no winner and gives the other ball in hand.
        game.playerModel.ownerBool = true;          // the owner's miss on the last round only passes the turn
        Assert.Equal("", Miss(15, new[] { 7, 8 }, 12, new[] { 12 }));
        Assert.Equal(Change.FreeBall, game.change);
    }
}
