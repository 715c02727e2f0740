/*
 * Each test drives the game through the host's typed commands and then reads the game's singletons
 * to check the menu, the Bluetooth cue, compass aiming and the AR toggle. Practice launches the
 * game without the server on one data folder per test instance, so a second Practice sees whatever
 * the first one saved there. The Bluetooth cue test keeps the server running, binds a cue to the
 * user and logs in a second time so the bound cue's address arrives. The base class's Dispose
 * clears the game's statics between tests.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The in-game menu, the Bluetooth cue, compass aiming and the AR toggle.</summary>
public class SettingsTests : ServerTest
{
    /// <summary>
    /// Reused by every Practice call in this test instance, so a later launch reads what an earlier
    /// one saved.
    /// </summary>
    readonly string data = Path.Combine(Path.GetTempPath(), "billiards-" + Guid.NewGuid());

    /// <summary>Without a server: the game launched (on the data folder of this test) and a free practice game opened.</summary>
    void Practice()
    {
        // Stopping the server before the launch makes the game start offline.
        server.Stop();
        host.pace = 0;
        host.Start("erin", "t", data);
        host.Wait(4);
        host.Run("OnClick.UIActive FreeGame_Button");
        host.Wait(1);
    }

    /// <summary>
    /// The row (Toggle_1, Toggle_3, Toggle_4) picks the menu line and the name picks the toggle
    /// within it.
    /// </summary>
    static UIToggle Toggle(string row, string name) { return Game.gameUI.transform.Find("Menu/Menu/SetUp_Sprite/" + row + "/" + name).GetComponent<UIToggle>(); }
    static float MenuButtonX { get { return Game.gameUI.transform.Find("GameUI/Menu_Button").localPosition.x; } }

    void TouchCueBall()
    {
        // The drag starts and ends on the cue ball's screen point, a tap that brings up the cue.
        // Invariant culture keeps dots in the command's numbers.
        Vector3 ball = Camera.main.WorldToScreenPoint(Game.ballDic[0].transform.position);
        host.Run(string.Format(CultureInfo.InvariantCulture, "drag {0} {1} {0} {1}", ball.x, ball.y));
        Assert.True(Game.cueObj.activeSelf);
    }

    [Fact]
    public void MenuChoicesAreAppliedSavedAndThereAfterARestart()
    {
        Practice();
        // A negative x puts the menu button on the left. Choosing Toggle_Right moves it to
        // positive x.
        Assert.True(MenuButtonX < 0);   // left hand, slide strike
        host.Run("OnClick.UIActive Menu_Button");
        host.Run("click Toggle_Right");
        host.Run("click Toggle_Amateur");
        host.Run("OnClick.UIActive Sure_Button");
        host.Wait(0.2f);
        Assert.True(MenuButtonX > 0);
        Assert.True(Game.onClickObj.GetComponent<OnClick>().readHit_Button.activeSelf);
        Assert.False(Game.gameUI.GetComponent<GameUI>().hitSprite.activeSelf);
        Assert.Equal(0, Game.useCue);

        // A second launch on the same data folder checks that the choices were saved.
        Practice();
        Assert.True(MenuButtonX > 0);
        Assert.Equal(0, Game.useCue);
        host.Run("OnClick.UIActive Menu_Button");
        Assert.True(Toggle("Toggle_1", "Toggle_Right").value && Toggle("Toggle_3", "Toggle_Amateur").value && !Toggle("Toggle_3", "Toggle_Slide").value);
    }

    [Fact]
    public void ECueIsRefusedUntilACueIsBoundThenConnectsAndASwingOverTheThresholdStrikesWithItsForce()
    {
        server.StartQy();
        LogIn("alice");
        host.Wait(1);
        host.Run("OnClick.UIActive Toggle_Major");   // no cue bound
        Assert.Contains(Game.toastString, t => t.StartsWith("切换失败，当前您未绑定电子球杆"));
        // With the tutorial marked done, the second login goes to the home page.
        server.FindUser("alice").GuidanceDone = true;
        server.Bind("alice", BluetoothLEHardwareInterface.Cue);
        LogIn("alice");
        // the cue's address in (without colons), and the home page's own-room check done (the lobby's create button set)
        Assert.True(Until(() => Game.playerModel.bleAddress == "AABBCCDDEEFF" && Game.homePageUI.transform.Find("Room/CreateRoom_Button/Background").GetComponent<UISprite>().spriteName == "button_establish"));
        foreach (string c in new[] { "RoomList.OnActive CreateRoom_Button", "NewCreateRoomUI.OnActive Free_Toggle", "NewCreateRoomUI.OnActive Free_EightBlack_Toggle", "NewCreateRoomUI.OnActive CreateRoom_Button" })
            host.Run(c);   // practise in one's own free room
        Assert.True(Until(() => Game.gameUI.activeSelf && Game.playerType == PlayerType.Free));
        host.Run("OnClick.UIActive Menu_Button");
        host.Run("click Toggle_Major");
        host.Run("OnClick.UIActive Sure_Button");
        Assert.True(Until(() => Game.tipsModel.blueLE));
        Assert.Equal(1, Game.useCue);

        host.Wait(1.5f);
        TouchCueBall();
        host.Run("OnClick.UIActive ReadHit_Button");
        host.Wait(1.2f);
        // Each peak stays under 1.8 g, so every swing is taken but none strikes and the force
        // stays zero.
        foreach (string g in new[] { "1", "1.5", "1" }) Assert.True(host.Run("swing 0 0 " + g));   // under the threshold (1.8 g)
        Assert.Equal(0f, Game.strikeModel.cueForce);
        foreach (string g in new[] { "1", "3", "1" }) host.Run("swing 0 0 " + g);
        // The expected force scales cueMaxForce by how far the 3 g peak goes past strikeValue_0,
        // within three decimals.
        Assert.Equal(Config.cueMaxForce * (3 - Game.strikeValue_0), Game.strikeModel.cueForce, 3);
    }

    [Fact]
    public void CompassHeadingTurnsTheCue()
    {
        Practice();
        TouchCueBall();
        // A 424 px sideways drag turns the cue 424²/2000 ≈ 89.9 degrees.
        host.Run("drag 428 650 852 650");   // aim a quarter turn round
        float before = Game.cueObj.transform.eulerAngles.y;
        host.Run("MoveCue.getCompass 100");   // the heading the cue is held at
        host.Run("MoveCue.getCompass 140");   // turned 40° from it: the cue turns toward half that
        // Mathf.Repeat brings the difference into -180..180. For example, 350 before and 5 after
        // gives Repeat(-165, 360) - 180 = 15.
        float turn = Mathf.Repeat(Game.cueObj.transform.eulerAngles.y - before + 180, 360) - 180;
        // Half of the 40° is 20, so a turn between 5° and 20° goes toward that half without
        // passing it.
        Assert.InRange(turn, 5f, 20f);
    }

    [Fact]
    public void InARTheFreeButtonPutsTheCueBallAndKeepsItsSpot()
    {
        Practice();
        host.Run("ARKitController.ChangeBlack true");
        host.Wait(5);
        Ball ball = Game.ballDic[0].GetComponent<Ball>();
        host.Run("ARGameUI.OnPress Free_Button");   // ball in hand: put where the phone points
        host.Run("ARGameUI.OnRelease Free_Button");
        Assert.True(Game.cueObj.activeSelf);
        Assert.Equal(ball.transform.position, ball.beforeCueBall);   // the spot a refused placement goes back to
    }

    [Fact]
    public void ARToggleIsRefusedOnAndroidWithItsToast()
    {
        Practice();
        host.Run("OnClick.UIActive Menu_Button");
        host.Run("click Toggle_AR");
        // The refusal shows a toast, and the 3D toggle stays on.
        Assert.Contains("Android系统暂不支持AR模式", Game.toastString);
        Assert.True(Toggle("Toggle_4", "Toggle_3D").value && !Toggle("Toggle_4", "Toggle_AR").value);
        host.Run("OnClick.UIActive Sure_Button");
        host.Wait(0.2f);
        Assert.False(Game.isARMode);
        Assert.True(Game.gameUI.transform.Find("GameUI").gameObject.activeSelf);
    }
}
