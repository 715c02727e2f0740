using System.Collections.Generic;
using System.Linq;
using System.Threading;
using com.example.smart_android;
using UnityEngine;
using Xunit;

public class NoticeTests : ServerTest
{
    [Fact]
    public void WorldNoticeScrollsToastsGoInTurnAndAnUnansweredRequestTimesOut()
    {
        Start("erin");
        host.Wait(4);
        Assert.True(Until(() => Game.toastString.Count == 0));   // none left for the next start
        server.FindUser("erin").GuidanceDone = true;
        Start("erin");
        host.Wait(4);
        // logged in, and the own-room check (the last answer of the login) done
        Assert.True(Until(() => Game.gamePlayModel.loginNetWork && Game.homePageUI.transform.Find("Room/CreateRoom_Button/Background").GetComponent<UISprite>().spriteName == "button_establish"));
        server.Notice("double gold tonight");
        Transform notice = Game.otherUI.transform.Find("WorldNotice");
        Assert.True(Until(() => notice.gameObject.activeSelf && notice.Find("Label").GetComponent<UILabel>().text == "double gold tonight"));
        host.pace = 0;
        host.Wait(2);
        Assert.True(notice.Find("Label").localPosition.x < 370 - 100);   // it moves left
        Assert.True(Until(() => !notice.gameObject.activeSelf));

        host.Run("RoomList.OnActive SearchRoom_Button");
        for (int i = 0; i < 3; i++) host.Run("NewCreateRoomUI.OnActive JoinRoom_Button");   // no room number typed
        List<int> shown = new List<int>();
        for (int i = 0; i < 80; i++, host.Wait(0.1f))
            if (Game.toastUI.activeSelf && (shown.Count == 0 || shown.Last() != Game.toastString.Count)) shown.Add(Game.toastString.Count);
        Assert.Equal(new[] { 3, 2, 1 }, shown);   // one after another, two seconds each
        Assert.False(Game.toastUI.activeSelf);

        host.Run("NewCreateRoomUI.OnActive Back_Button");
        Thread.Sleep(500);
        host.Wait(0.1f);   // the lobby's own requests (RoomList.OnEnable) answered first
        GameSmartFoxAndroid.getInstance().smartInit();   // the connection goes quiet: nothing will answer
        host.Run("RoomList.OnActive RefreshRoomList_Button");
        Transform wait = Game.waitSmartCallBack.transform;
        Assert.True(wait.gameObject.activeSelf && wait.Find("Load_Label").gameObject.activeSelf);
        host.Wait(10.5f);
        Assert.Equal("(T_T)您的网路状态不佳，页面即将重新载入", wait.Find("ChangeScene_Label").GetComponent<UILabel>().text);
        host.Wait(3);
        Assert.NotNull(GameObject.Find("LoadingUI"));   // scene 0 again
    }
}
