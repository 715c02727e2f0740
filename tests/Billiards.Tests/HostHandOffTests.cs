/*
 * Plays a quick match that bob concedes, then has alice share the win as a screenshot file and
 * return to the result panel. Her home-page and purchase buttons are then pressed, and the host
 * calls they produce are checked in order, with her four balances and the gold label unchanged.
 * Exit must end with the host's OnFinsh call and stop her Player.
 */
using System.IO;
using System.Linq;
using Server;
using Xunit;

public class HostHandOffTests : TwoPhones
{
    [Fact]
    public void WinnerSharesAScreenshotAndHandOffsReachTheHostWithNothingBought()
    {
        QuickMatch();
        GiveUp(bob);
        Assert.True(Until(() => (bool)alice.Game.gameoverUI.transform.Find("Success").gameObject.activeSelf));
        alice.Run("SuccessUI.OnActive Flaunt_Button");
        Assert.True(Until(() => (bool)alice.Game.gameoverUI.transform.Find("ShareMatch").gameObject.activeSelf));
        // The share writes the screenshot to the path in filename, which must exist on disk.
        Assert.True(File.Exists((string)alice.Game.filename));
        alice.Run("ShareMatchUI.OnActive Back_Button");
        Assert.True((bool)alice.Game.gameoverUI.transform.Find("Success").gameObject.activeSelf);   // back to the result, not a bare background
        alice.Run("SuccessUI.OnActive Back_Button");

        User me = server.FindUser("alice");
        me.Gold = 50;   // short of a gold room: the buy-gold prompt
        // Gold, Yb, Integral and Balance are all captured so that any purchase taking effect would
        // show at the final comparison.
        var before = (me.Gold, me.Yb, me.Integral, me.Balance);
        alice.Run("RoomList.OnActive CreateRoom_Button");
        alice.Run("NewCreateRoomUI.OnActive Integral_Toggle");
        alice.Run("NewCreateRoomUI.OnActive CreateRoom_Button");
        Assert.True(Until(() => (bool)alice.Game.buyToApp.transform.Find("BuyGold").gameObject.activeSelf));
        alice.Run("BuyGoldUI.OnActive Buy_Button");
        // Each home-page button gives one host call, in list order; both the buy-gold prompt and
        // Gold_Button give buyGoldToAPP.
        foreach (string b in new[] { "Gold_Button", "Hongbao_Button", "Community_Button", "Team_Button", "LuckDraw_Button", "Personal_Button", "Rank_Button" })
            alice.Run("HomePageOnClick.UIActive " + b);
        alice.Run("HomePageOnClick.httpVersion");
        // panels the scene's own buttons opened (nothing in src does)
        foreach (var (panel, button) in new[] { ("BuyVip", "Buy_Button"), ("BuyVipSilver", "Buy_Button"), ("NeedLogSP", "Buy_Button"), ("BuyCue", "BuyCue_Button"), ("BuyCue", "BangDingCue_Button") })
        {
            // Each panel is switched on directly before its button is clicked.
            alice.Game.buyToApp.transform.Find(panel).gameObject.SetActive(true);
            alice.Run(panel + "UI.OnActive " + button);
        }
        // Waits two seconds for the last host calls to be recorded.
        Until(() => false, 2);
        Assert.Equal(new[] { "buyGoldToAPP", "buyGoldToAPP", "buyMyRedPacketAPP", "buyCommunityToAPP", "buyTeamToAPP", "buyChouJiangAPP", "buyMyToAPP", "buyMyRankAPP",
            "httpVersion", "buyVIPToAPP", "buyVIPToAPP", "buySetPhone", "buyCueToApp", "bangDingCueToApp" }, alice.HostCalls.Where(c => c != "vibrate"));
        Assert.Equal(before, (me.Gold, me.Yb, me.Integral, me.Balance));
        Assert.Equal("50", alice.Label(alice.Game.homePageUI, "Room/Title_Bg/Gold/Label"));

        alice.Run("HomePageOnClick.UIActive Exit_Button");
        Assert.Equal("OnFinsh", alice.HostCalls.Last());
        Assert.False(alice.Running);
    }
}
