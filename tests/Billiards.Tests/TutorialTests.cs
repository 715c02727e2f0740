using System.Globalization;
using System.Linq;
using Xunit;

public class TutorialTests : ServerTest
{
    [Fact]
    public void NewPlayerFollowsTheTutorialToItsRewardAndThenGetsTheHomePage()
    {
        Start("dave");
        Assert.True(Until(() => NoviceCourse.instance != null && NoviceCourse.instance.noviceType == NoviceCourseType.First && Game.noviceCourse.activeInHierarchy));
        host.Run("click StartButton");
        host.Run("drag 900 400 560 400");           // aim at the 8-ball
        Assert.Equal(NoviceCourseType.Third, NoviceCourse.instance.noviceType);
        // At 60 frames a second some frames have no physics step: a tap in the strike area, let go
        // where it was pressed, on each phase of frames against steps, leaves no strike armed.
        UnityEngine.Application.targetFrameRate = 60;
        for (int i = 0; i < 6; i++) { host.Run("drag 640 230 640 230"); Assert.False(Game.isReadHit); }
        UnityEngine.Application.targetFrameRate = 40;
        host.Run("drag 640 230 640 0");             // slide strike: the 8-ball leaves the table
        Assert.True(Until(() => NoviceCourse.instance.noviceType == NoviceCourseType.Fourth));
        foreach (string c in new[] { "click Next_Button", "NoviceCourse.OnChickEvent Menu_Button", "click Toggle_Amateur", "NoviceCourse.OnChickEvent Sure_Button", "NoviceCourse.OnChickEvent ReadHit_Button", "wait 1.2" })
            host.Run(c);
        Assert.Equal(NoviceCourseType.Seventh, NoviceCourse.instance.noviceType);
        CultureInfo was = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // comma decimals on dave's phone, dots from the host
        foreach (string g in new[] { "9.8", "9.8", "15", "9.8" }) host.Run("PhoneStrike.bleControl " + g);   // a swing of the phone
        CultureInfo.CurrentCulture = was;
        Assert.True(Until(() => NoviceCourse.instance.noviceType == NoviceCourseType.Eighth));
        host.Run("click Go_Button");
        Assert.True(Until(() => Game.homePageUI.activeInHierarchy && HomeLabel("Room/Title_Bg/Gold/Label") == "1500"));
        Assert.False(Game.noviceCourse.activeInHierarchy);

        Server.User dave = server.FindUser("dave");
        Assert.True(dave.GuidanceDone);
        Assert.Equal(Enumerable.Range(1, 9).Select(i => i.ToString()), dave.GuidanceStatistics.Keys.OrderBy(int.Parse));
        Assert.All(dave.GuidanceStatistics.Values, n => Assert.Equal(1, n));

        Start("dave");
        Assert.True(Until(() => Game.gamePlayModel.loginNetWork && Game.homePageUI.activeInHierarchy));
        host.Wait(1);
        Assert.False(Game.noviceCourse.activeInHierarchy);
        Assert.Equal(1500, dave.Gold);
    }
}
