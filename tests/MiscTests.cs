// Splash, result panels, tutorial, settings, trophies, the UI harness.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MiscTests : GameTest
{
    [Fact]
    public void SplashLoadsSceneOneAfterItsDelay()
    {
        // The splash loads build index 1 at about three seconds: none is active at 2.9 s, and
        // index 1 is at 3.1 s.
        Make<SplashScript>();
        Engine.Run(2.9f);
        Assert.Equal(-1, SceneManager.GetActiveScene().buildIndex);
        Engine.Run(0.2f);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    // The result screen's objects: settings group, share group, settings panel, logout and share
    // buttons, the two share backgrounds, the canvas.
    static GameObject[] Result()
    {
        // ResultScript gives its canvas the main camera, so a camera tagged MainCamera has to
        // exist first.
        new GameObject("cam") { tag = "MainCamera" }.AddComponent<Camera>();
        // The order of the names fixes the indexes the tests use: 0 settings group, 3 logout, 5
        // and 6 the backgrounds, 7 the canvas.
        var g = "sets share set out shareBtn bg bgQQ canvas".Split(' ').Select(n => new GameObject(n)).ToArray();
        g[0].AddComponent<CanvasGroup>();
        g[1].AddComponent<CanvasGroup>();
        Make<ResultScript>("_canvas", g[7].AddComponent<Canvas>(), "_settingsPanle", g[0], "_sharePanle", g[1], "_settingPanle", g[2],
            "_outButton", g[3], "_shareButton", g[4], "_shareTimeing", g[5], "_shareTimeing_1", g[6]);
        // One frame runs ResultScript's Start, which lays out the screen.
        Engine.Frame();
        return g;
    }

    /// <summary>
    /// Reads a group as "alpha blocksRaycasts interactable", for example "1 True True".
    /// </summary>
    static string State(GameObject g) { var c = g.GetComponent<CanvasGroup>(); return $"{c.alpha} {c.blocksRaycasts} {c.interactable}"; }

    [Theory, InlineData("visitor", ""), InlineData("u1", "qq")]
    public void ResultLayoutFollowsTheUserAndTheLoginChannel(string user, string login)
    {
        // vcoter is static, so the test sets it and puts back "visitor" at the end for later
        // tests.
        UserInfo.vcoter = user;
        new GameObject().AddComponent<UserInfo>().LoginTai(login);
        var g = Result();
        bool visitor = user == "visitor", qq = login == "qq";
        Assert.Equal(!visitor, g[3].activeSelf);
        Assert.Equal(!visitor, g[4].activeSelf);
        // A visitor gets no logout or share button, and the settings panel moves down to y -170.
        Assert.Equal(visitor ? -170f : 0f, g[2].transform.localPosition.y);
        Assert.Equal(!qq, g[5].activeSelf);
        Assert.Equal(qq, g[6].activeSelf);
        UserInfo.vcoter = "visitor";
    }

    [Fact]
    public void ResultPanelsToggleAndLogoutGoesBackToLogin()
    {
        // Both counters are static and set to zero, so the first toggle opens the panels.
        ResultScript.settingNum = ResultScript.shareNum = 0;
        var g = Result();
        Assert.Same(Camera.main, g[7].GetComponent<Canvas>().worldCamera);
        // Each pass toggles both groups: open, closed, open again.
        foreach (string state in new[] { "1 True True", "0 False False", "1 True True" })
        {
            ResultScript.rs.Setting();
            ResultScript.rs.Shareing();
            Assert.Equal(state, State(g[0]));
            Assert.Equal(state, State(g[1]));
        }
        // Logging out clears the user, sets splash and loads scene 0.
        ResultScript.rs.LoginOut();
        Assert.Equal("", UserInfo.vcoter);
        Assert.True(ResultScript.splash);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        UserInfo.vcoter = "visitor";
    }

    [Fact]
    public void TutorialPagesFollowTapsAndSwipesAndTheLastPageFinishesIt()
    {
        Sfx();
        var pages = new RectTransform[3];
        var dots = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            pages[i] = new GameObject().AddComponent<RectTransform>();
            // The pages sit 915 apart in a row; the dots get matching indexes.
            pages[i].anchoredPosition = new Vector2(915 * i, 0);
            dots[i] = new GameObject().AddComponent<Image>();
            Make<DotScript>(dots[i].gameObject, "_index", i, "_image", dots[i]);
        }
        var anim = new GameObject().AddComponent<Animator>();
        var tut = Make<TutorialScript>(anim.gameObject, "_tutorialPanels", pages, "_animator", anim);
        // The tutorial hides itself on waking until a game starts.
        Assert.False(tut.gameObject.activeSelf);
        MagnetoScript.OnGameStart(null);
        Assert.True(tut.gameObject.activeSelf);

        void Swipe(float from, float to)
        {
            tut.OnDragStart(new PointerEventData(EventSystem.current) { position = new Vector2(from, 0) });
            tut.OnDragEnd(new PointerEventData(EventSystem.current) { position = new Vector2(to, 0) });
            tut.OnTap(); // the tap of the same release
            Engine.Run(1.1f);
        }
        void Page(int n)
        {
            // The row slides 915 per page: on page n the first page is at -915n and the third at
            // 915(2 - n). The current dot is at alpha 1, the others at 0.3.
            Assert.Equal(-915f * n, pages[0].anchoredPosition.x);
            Assert.Equal(915f * (2 - n), pages[2].anchoredPosition.x);
            for (int i = 0; i < 3; i++) Assert.Equal(i == n ? 1f : 0.3f, dots[i].color.a);
        }
        Swipe(100, 500); // back from the first page: ignored, and the next tap advances
        Page(0);
        tut.OnTap();
        Engine.Run(1.1f);
        Page(1);
        Swipe(500, 100);
        Page(2);
        Swipe(100, 500);
        Page(1);
        // Going back to an earlier page does not finish the tutorial.
        Assert.False(GameStateSingleton.Instance.WasTutorialShowed);
        Swipe(500, 100);
        // A tap on the last page finishes it: the row slides one page further, the flag is saved
        // and the dots are hidden.
        tut.OnTap();
        Engine.Run(1.1f);
        Assert.Equal(-915f * 3, pages[0].anchoredPosition.x);
        Assert.True(GameStateSingleton.Instance.WasTutorialShowed);
        Assert.All(dots, d => Assert.False(d.gameObject.activeSelf));
        Assert.Equal(new[] { "show", "show" }, anim.Triggers);
        // Once the tutorial has been shown, a new game no longer opens it.
        MagnetoScript.OnGameStart(null);
        Assert.False(tut.gameObject.activeSelf);
    }

    [Fact]
    public void SoundButtonsMuteAndRestoreTheVolumesAndTheSettingIsKept()
    {
        Sprite on = new Sprite(), off = new Sprite();
        AudioSource[] a = null;
        SoundButtonScript b = null;
        Image image = null;
        void Scene()
        {
            Sfx();
            // The volumes start at 0.8 for music and 0.5 and 0.3 for the two effect sources; on
            // the first frame the second effect source is set to the first's 0.5.
            a = new[] { 0.8f, 0.5f, 0.3f }.Select(v => { var s = new GameObject().AddComponent<AudioSource>(); s.volume = v; return s; }).ToArray();
            Make<SoundTurningScript>("_audioMainTitle", a[0], "_audioSFX", a[1], "_audioSFX2", a[2]);
            image = new GameObject().AddComponent<Image>();
            b = Make<SoundButtonScript>("_image", image, "_on", on, "_off", off);
            Engine.Frame();
        }
        Scene();
        Assert.Equal(new[] { 0.8f, 0.5f, 0.5f }, a.Select(s => s.volume));
        b.TriggerMainTitle();
        Assert.Equal(new[] { 0f, 0.5f, 0.5f }, a.Select(s => s.volume));
        b.TriggerSFX();
        Assert.Same(off, image.sprite);
        // Engine.Reset tears the scene down but keeps PlayerPrefs, so the rebuilt scene starts
        // with both sounds muted.
        Engine.Reset();
        Scene();
        Assert.Equal(new[] { 0f, 0f, 0f }, a.Select(s => s.volume));
        b.TriggerMainTitle();
        b.TriggerSFX();
        // Unmuting restores the original 0.8 and 0.5, with the second effect source again at 0.5.
        Assert.Equal(new[] { 0.8f, 0.5f, 0.5f }, a.Select(s => s.volume));
        Assert.Same(on, image.sprite);
    }

    [Fact]
    public void ShadowButtonCyclesMediumHighLowAndSwitchesTheShadows()
    {
        Sfx();
        // The scripts find these by their tags; the player's fake shadow comes in through a field.
        GameObject fake = new GameObject { tag = "fakeShadow" }, coin = new GameObject { tag = "coinShadow" }, player = new GameObject();
        var light = new GameObject().AddComponent<Light>();
        Make<ShadowTurningScript>("_light", light, "_playerFakeShadow", player);
        Sprite[] icons = { new Sprite(), new Sprite(), new Sprite() };
        var image = new GameObject().AddComponent<Image>();
        var b = Make<ShadowButtonScript>("_image", image, "_low", icons[0], "_med", icons[1], "_high", icons[2]);
        Engine.Frame();
        int[] modes = { 1, 2, 0, 1 }; // the default, then each press
        for (int i = 0; i < modes.Length; i++)
        {
            int m = modes[i];
            if (i > 0) b.Trigger();
            // The mode is kept in PlayerPrefs under "shadows"; hard light shadows come only with
            // high, and the fake shadows only with medium. Coin shadows show in every mode but
            // low.
            Assert.Equal(m, PlayerPrefs.GetInt("shadows", 1));
            Assert.Same(icons[m], image.sprite);
            Assert.Equal(m == 2 ? LightShadows.Hard : LightShadows.None, light.shadows);
            Assert.Equal(m == 1, fake.activeSelf);
            Assert.Equal(m == 1, player.activeSelf);
            Assert.Equal(m != 0, coin.activeSelf);
        }
    }

    [Fact]
    public void TrophiesShowTakenObstaclesAndBackLoadsGameplay()
    {
        Sfx();
        GameStateSingleton.Instance.ResetGameState();
        // The state is cleared first, so "cat" is the only obstacle recorded as taken.
        GameStateSingleton.Instance.SaveObstacleTakenInfo("cat");
        Image Trophy(string name)
        {
            var g = new GameObject(name);
            new GameObject("tick").transform.SetParent(g.transform);
            var im = g.AddComponent<Image>();
            im.material = new Material(Shader.Find("UI/Grayscale"));
            Make<TrophyScript>(g, "_name", name);
            return im;
        }
        Image cat = Trophy("cat"), dog = Trophy("dog");
        // A taken trophy loses its grayscale material and shows its tick; an untaken one keeps
        // both as they were.
        Assert.Null(cat.material);
        Assert.True(cat.transform.GetChild(0).gameObject.activeSelf);
        Assert.NotNull(dog.material);
        Assert.False(dog.transform.GetChild(0).gameObject.activeSelf);

        var back = new GameObject().AddComponent<TrophiesActivation>();
        back.LoaderVigniete = new GameObject().AddComponent<RectTransform>();
        // Back loads the gameplay scene between 0.3 s and 0.8 s after the call.
        back.Back();
        Engine.Run(0.3f);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Run(0.5f);
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void UITestHarnessShowsHudAndAContinueOfferThenAlternatesGifts()
    {
        SmallContinueScript._canShowContinue = true;
        GameStateSingleton.Instance.TotalCoins = 20;
        Text text = Make<Text>();
        Slider slider = Make<Slider>();
        T Panel<T>(params object[] f) where T : Component
        {
            var g = new GameObject(typeof(T).Name);
            g.AddComponent<Animator>();
            return Make<T>(g, f);
        }
        var hud = Panel<HudScript>();
        // ContinueUIScript goes into the SmallContinueScript array below, so it derives from that
        // class.
        var cont = Panel<ContinueUIScript>("_slider", slider, "_coinsText", text, "_coinsButton", Make<Button>(), "_payCoinsIcon", Make<Image>(), "_payCoinsText", text);
        var small = Panel<SmallContinueScript>("_slider", slider, "_coinsText", text);
        var pops = new[] { Panel<PopupScript>("_slider", slider), Panel<PopupScript>("_slider", slider), Panel<PopupScript>("_slider", slider) };
        var ui = Make<UITestScript>("_hud", hud, "_continue", cont, "_smallContinue", small, "_prize", pops[0], "_gift", pops[1], "_coins", pops[2]);
        ui.StartGame();
        // The HUD's "show" arrives between 4.9 s and 5.1 s after StartGame.
        Engine.Run(4.9f);
        Assert.Empty(hud.GetComponent<Animator>().Triggers);
        Engine.Run(0.2f);
        Assert.Equal(new[] { "show" }, hud.GetComponent<Animator>().Triggers);
        // Exactly one of the two continue panels is active and has been shown.
        Assert.Single(new SmallContinueScript[] { cont, small }, c => c.gameObject.activeSelf && c.GetComponent<Animator>().Triggers.Contains("show"));
        // The gift first, then coins and prize in turn.
        foreach (var p in new[] { pops[1], pops[2], pops[0], pops[2] })
        {
            var t = p.GetComponent<Animator>().Triggers;
            int n = t.Count;
            ui.CheckGift();
            Assert.Equal(n + 1, t.Count);
            Assert.True(p.gameObject.activeSelf);
        }
        Assert.DoesNotContain(Log, l => l.StartsWith("Coroutine"));
    }
}
