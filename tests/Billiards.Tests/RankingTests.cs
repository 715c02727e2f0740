/*
 * Runs one phone with the server's HTTPS service started and checks the ranking screen: the
 * player's own rank, the rows ordered by wins, and paging on a pull. A second test runs without
 * that service and requires the login and the ranking to raise no errors. Requests are counted in
 * the server's Log text, which is a StringWriter here.
 */
using System.IO;
using System.Linq;
using Server;
using UnityEngine;
using Xunit;

// The HTTPS service's port is fixed (5025): the tests that start it run one at a time.
public class RankingTests : ServerTest
{
    [Fact]
    public void AliceSeesHerRankOnTopAndTheOthersInRowsByCapacityAndAPullAsksTheNextPage()
    {
        // The log captures request bodies, so "pageNow" and "pid 20001" can be counted in its
        // text.
        StringWriter log = new StringWriter();
        server.Log = log;
        server.StartQy();
        LogIn("bob");
        LogIn("carol");
        LogIn("alice");
        // The first login creates alice; after GuidanceDone is set, the second one reaches the
        // home page.
        server.FindUser("alice").GuidanceDone = true;
        // Carol beat bob, so the rows read carol 1 and bob 0, and alice, with no match, ranks
        // third.
        server.Played.Add(new Match("hb_room_1", "hb_room", server.FindUser("carol"), server.FindUser("bob")) { Winner = server.FindUser("carol") });
        LogIn("alice");
        Assert.True(Until(() => Game.homePageUI.activeInHierarchy));

        host.Run("click Ranking_Button");
        Assert.True(Until(() => Game.rankingObjList.Count == 2));
        Transform mine = Game.otherUI.transform.Find("Ranking/My_Rank");
        Assert.Equal("alice", mine.Find("Player_Name").GetComponent<UILabel>().text);
        Assert.Equal("rank_3_bg", mine.Find("Rank_Num").GetComponent<UISprite>().spriteName);
        Assert.Equal(new[] { "carol 1", "bob 0" }, Game.rankingObjList.Select(r => r.transform.Find("Player_Name").GetComponent<UILabel>().text + " " + r.transform.Find("PlayerNum_Label").GetComponent<UILabel>().text));

        host.Run("pull ScrollView/Ranking 400");
        Assert.True(Until(() => log.ToString().Contains("\"pageNow\":1")));
        host.Wait(1);
        host.Run("pull ScrollView/Ranking 400");   // the empty page ended the list
        host.Wait(1);
        // Split yields one more part than there are matches, so 2 means two requests: the first
        // page and the pull's; the second pull sends none.
        Assert.Equal(2, log.ToString().Split("pid 20001").Length - 1);
        Assert.Equal(2, Game.rankingObjList.Count);
    }

    [Fact]
    public void WithoutTheHttpsServiceTheLoginAndTheRankingThrowNothing()
    {
        int errors = 0;
        // The error handler is swapped out to count errors and restored in finally, so later tests
        // get the original.
        System.Action<System.Exception, string> was = Engine.onError;
        Engine.onError = (e, where) => errors++;
        try
        {
            LogIn("alice");
            server.FindUser("alice").GuidanceDone = true;
            LogIn("alice");   // the bound cue's address is asked after the login
            Assert.True(Until(() => Game.homePageUI.activeInHierarchy));
            host.Run("click Ranking_Button");
            host.Wait(2);
            Assert.Equal(0, errors);
        }
        finally { Engine.onError = was; }
    }
}
