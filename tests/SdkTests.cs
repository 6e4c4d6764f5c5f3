// The trial and buy screen, the Android SDK bridge and its callbacks, screenshots and sharing.
using System.IO;
using System.Linq;
using Assets.Plugins.JSDataSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SdkTests : GameTest
{
    /// <summary>
    /// Prefix the engine's log puts before every call that reaches the Android Java class. The
    /// checks below match it or strip it to compare method names and arguments.
    /// </summary>
    const string Java = "AndroidJavaClass com.evlavia.jelly.MainActivity.";

    /// <summary>
    /// Clears the static JSData.isEnable flag before it creates the component, because static state
    /// carries over from one test to the next.
    /// </summary>
    static JSData Bridge()
    {
        JSData.isEnable = false;
        return Make<JSData>();
    }

    static ChargeManagement Trial()
    {
        var buy = new GameObject("buy");
        buy.SetActive(false);
        buy.AddComponent<BuyUI>();
        var c = Make<ChargeManagement>("buyUI", buy, "timeUI", new GameObject("time"), "texMinute", Make<Text>(), "texSecond", Make<Text>());
        Engine.Frame();
        return c;
    }

    [Fact]
    public void TrialCountsFifteenMinutesAcrossRestartsAndOnlyAPaymentUnlocks()
    {
        // ChargeManagement.buy is static. It is zeroed here and again at the end so a paid state
        // from one test cannot reach another.
        ChargeManagement.buy = 0;
        var c = Trial();
        // Ten seconds in one-second steps. Where the first tick falls decides whether the count is
        // 9 or 10, which is why a range is accepted.
        Engine.Run(10f, 1f);
        int played = c.playTime;
        Assert.InRange(played, 9, 10);
        Assert.Equal(played, PlayerPrefs.GetInt("HasPlayTime"));
        // The display shows the 900 seconds minus the played time as minutes and seconds. For
        // example, 10 played leaves 890, shown as "14" and "50".
        Assert.Equal(((900 - played) / 60).ToString(), c.texMinute.text);
        Assert.Equal(((900 - played) % 60).ToString(), c.texSecond.text);
        // Engine.Reset stands for a restart. The new ChargeManagement must take its count from the
        // "HasPlayTime" key, which survives the reset.
        Engine.Reset();
        c = Trial();
        Assert.Equal(played, c.playTime);
        // About 10 plus 870 is still under 900, so the buy screen stays hidden. The next 70
        // seconds cross the limit, which pauses the game with timeScale 0 and hides the timer.
        Engine.Run(870f, 1f);
        Assert.False(c.buyUI.activeSelf);
        Engine.Run(70f, 1f);
        Assert.True(c.buyUI.activeSelf);
        Assert.False(c.timeUI.activeSelf);
        Assert.Equal(0f, Time.timeScale);

        Bridge();
        // Buy only sends the pay request to Java. With no success callback, buy stays 0, no
        // "HasBuy" key is written and the screen stays up. Cannel then quits the application.
        c.buyUI.GetComponent<BuyUI>().Buy();
        Assert.Contains(Log, l => l.StartsWith(Java + "callPay(5, 70000283"));
        Engine.Run(5f);
        Assert.Equal(0, ChargeManagement.buy);
        Assert.False(PlayerPrefs.HasKey("HasBuy"));
        Assert.True(c.buyUI.activeSelf);
        c.buyUI.GetComponent<BuyUI>().Cannel();
        Assert.Contains("Application.Quit", Log);

        // After a further restart the stored time is already past the limit, so the buy screen
        // comes back after a single frame.
        Engine.Reset();
        c = Trial();
        Engine.Frame();
        Assert.True(c.buyUI.activeSelf);
        // paySuccess sets buy and "HasBuy" at once, even while timeScale is 0. The following frame
        // hides the screen and restores timeScale to 1.
        Make<msyandroidCallback>().paySuccess("ok"); // while the buy screen pauses the game
        Assert.Equal(1, ChargeManagement.buy);
        Assert.Equal(1, PlayerPrefs.GetInt("HasBuy"));
        Engine.Frame();
        Assert.False(c.buyUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        ChargeManagement.buy = 0;
    }

    [Fact]
    public void BridgeCallsReachTheJavaSideWithTheirArguments()
    {
        var js = Bridge();
        // JSData.inst keeps pointing at the first object. The log below shows initAllSdk() only
        // once.
        Make<JSData>(); // a second bridge object builds nothing
        Assert.Same(js, JSData.inst);
        js.onSetupSpotAd();
        js.exit();
        js.onLogin();
        js.getOrderIDUnity();
        js.checkPay(7);
        js.callShowCDKey("u1");
        js.showBG();
        js.sylanix_calllogout();
        // The expected list follows the call order above, with initAllSdk() first from creating
        // the bridge. Several C# names map to different Java names, for example onSetupSpotAd to
        // _ShowInterstit and showBG to callshowGB.
        Assert.Equal(new[] { "initAllSdk()", "_ShowInterstit()", "_callExit()", "onLogin()", "callOrderID()", "checkPay(7)", "callShowCDKey(u1)", "callshowGB()", "calllogout()" },
            Log.Where(l => l.StartsWith(Java)).Select(l => l.Substring(Java.Length)));
    }

    [Fact]
    public void JavaCallbacksSetLoginVideoAndOrderStateAndLogoutRestarts()
    {
        Bridge();
        var cb = Make<msyandroidCallback>();
        // With no '|' in its text, logSuccess leaves userId as "0". With "qq|u42", the part after
        // the '|' becomes the id.
        cb.logSuccess("logSuccess");
        Assert.Equal("0", msyandroidCallback.userId);
        cb.logSuccess("qq|u42");
        Assert.Equal("u42", msyandroidCallback.userId);
        // A logout asks Java for callrestartAPP(), and a failed login calls onLogin() again.
        cb.onUserLogout("");
        cb.logFail("");
        Assert.Contains(Java + "callrestartAPP()", Log);
        Assert.Contains(Java + "onLogin()", Log);
        // Exit quits for "sylanixGame exit" but does nothing for the text "other".
        cb.Exit("other");
        Assert.DoesNotContain("Application.Quit", Log);
        cb.Exit("sylanixGame exit");
        Assert.Contains("Application.Quit", Log);
        // Escape pressed while the platform is Android is sent on to Java as _callExit(). The
        // platform is then set back for later frames and tests.
        Application.platform = RuntimePlatform.Android; // the device's back button
        Input.SetKey(KeyCode.Escape, true);
        Engine.Frame();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.Contains(Java + "_callExit()", Log);

        // video_State sets videoAdv only for "suc". video_Close clears videoAdv and sets
        // videoClose.
        cb.video_State("fail");
        Assert.False(msyandroidCallback.videoAdv);
        cb.video_State("suc");
        Assert.True(msyandroidCallback.videoAdv);
        cb.video_Close("suc");
        Assert.False(msyandroidCallback.videoAdv);
        Assert.True(msyandroidCallback.videoClose);
        msyandroidCallback.videoAdv = true;

        // The first order stays under "sylanixSingletransfer" after a second one is queued. Here a
        // single delAtOrderId is enough for existenceOrder to report nothing left.
        cb.addmsyQueue("o1|p1");
        cb.addmsyQueue("o2|p2");
        Assert.Equal("o1|p1", PlayerPrefs.GetString("sylanixSingletransfer"));
        Assert.True(cb.existenceOrder());
        cb.delAtOrderId();
        Assert.False(cb.existenceOrder());
    }

    [Fact]
    public void ScreenshotIsSavedAsPngAndSharedAndShareHomeWritesItsFile()
    {
        Sfx();
        // An 8×8 screen keeps the captured image small.
        Screen.width = Screen.height = 8;
        string shot = Application.persistentDataPath + "/screen.png", share = Application.persistentDataPath + "/Share.png";
        File.Delete(shot);
        File.Delete(share);
        // Compares the file's first eight bytes with a fixed sequence.
        void Png(string f) => Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, File.ReadAllBytes(f).Take(8));
        var cam = new GameObject().AddComponent<Camera>();
        var canvas = new GameObject();
        var s = Make<ScreenshotScript>("_cameraToScreen", cam, "_screenshotCanvas", canvas);
        Assert.False(canvas.activeSelf);
        // MakeScreenshot shows the canvas and camera straight away. Two frames later both are
        // hidden again, the file is written and shareImage is logged with its full path.
        s.MakeScreenshot();
        Assert.True(canvas.activeSelf && cam.gameObject.activeSelf);
        Engine.Frame();
        Engine.Frame();
        Assert.False(canvas.activeSelf || cam.gameObject.activeSelf);
        Png(shot);
        Assert.Contains(Java + "shareImage(" + shot + ")", Log);
        // ReadlyShare writes Share.png within one frame.
        Make<ShareHome>().ReadlyShare();
        Engine.Frame();
        Png(share);
    }
}
