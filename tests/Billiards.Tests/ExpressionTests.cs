/*
 * Checks emoticons and chat in a match between two clients. Alice pages the emoticon list and
 * picks smile, which she doesn't own, so the pack is offered. She buys it for gold, and her smile
 * shows on both screens. Bob then tries three chat texts, and only "hi" is expected to appear on
 * either side.
 */
using Server;
using Xunit;

public class ExpressionTests : TwoPhones
{
    [Fact]
    public void EmoticonBoughtWithGoldAndChatReachTheOpponent()
    {
        QuickMatch();
        alice.Run("GamePlayUI.UIActive Expression_Button");
        alice.Run("drag 900 100 500 100");   // a swipe left in the paging band: the next page
        // The condition never holds, so this simply lets a full second pass for the paging to
        // settle.
        Until(() => false, 1);
        Assert.True((float)alice.Game.gameUI.transform.Find("GameUI/Expression/List").localPosition.x < -700);
        alice.Run("GamePlayUI.ExpressiOnClick smile");
        Assert.True(Until(() => (bool)alice.Game.buyToApp.transform.Find("BuyExpression").gameObject.activeSelf));   // not owned: the pack is offered
        alice.Run("BuyExpressionUI.OnActive Buy_Button");
        Assert.True(Until(() => bob.Sprite(bob.Game.gameUI, "GameUI/Expression_Sprite/it") == "smile"));
        Assert.Equal("smile", alice.Sprite(alice.Game.gameUI, "GameUI/Expression_Sprite/me"));
        // The pack costs 200 gold, so the starting 1000 leaves 800.
        Assert.Equal(User.StartGold - 200, server.FindUser("alice").Gold);

        foreach (string text in new[] { "hi", "", "abcdefghij" })
        {
            bob.Run("GamePlayUI.UIActive Expression_Button");
            bob.Run("input GamePlayUI/GameUI/Expression/Send_Button/Input " + text);
            bob.Run("OnClick.UIActive Send_Button");
            // Waits the whole 3.5 seconds each time, so each text has time to arrive before the
            // next is tried.
            Until(() => false, 3.5f);
        }
        Assert.Equal("hi", alice.Label(alice.Game.gameUI, "GameUI/IM/It/Label"));
        Assert.Equal("hi", bob.Label(bob.Game.gameUI, "GameUI/IM/Me/Label"));   // the others were not sent
    }
}
