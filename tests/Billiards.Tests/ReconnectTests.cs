/*
 * A phone restarts mid-match and must rejoin with the same player to move and the same ball
 * positions, to within 1e-3, as the phone that stayed. After that bob gives up and both phones see
 * the result.
 */
using Xunit;

public class ReconnectTests : TwoPhones
{
    [Fact]
    public void DroppedPlayerComesBackToTheMatchAndGivingUpEndsIt()
    {
        QuickMatch();
        alice.PlayTurn();
        // Waits until bob's model has finished the change and holds a change object, then 3.5 more
        // seconds, so the table is settled before the snapshot.
        Assert.True(Until(() => !(bool)bob.Game.gamePlayModel.change && (string)bob.Game.gamePlayModel.changeObjectString != "", 40));
        Until(() => false, 3.5f);
        var table = alice.Table();
        string turn = alice.Game.gamePlayModel.changeUserCode;

        bob.Start();   // bob's phone ends and starts again
        Until(() => false, 3);
        Assert.True(Until(() => (bool)bob.Game.gameUI.activeSelf && (string)bob.Game.gamePlayModel.changeUserCode != "", 30));
        Until(() => false, 2);
        Assert.Equal(turn, (string)bob.Game.gamePlayModel.changeUserCode);
        Assert.Equal(table.Keys, bob.Table().Keys);
        // Each ball is looked up by key on bob's table.
        Assert.All(table, b => Assert.True((b.Value - bob.Table()[b.Key]).magnitude < 1e-3f));

        GiveUp(bob);
        Assert.True(Until(() => Over(alice) && Over(bob)));
        Assert.True((bool)alice.Game.gameoverUI.transform.Find("Success").gameObject.activeSelf);
        Assert.True((bool)bob.Game.gameoverUI.transform.Find("Fail").gameObject.activeSelf);
    }
}
