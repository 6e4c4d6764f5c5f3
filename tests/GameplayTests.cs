// The gameplay scene built in code as the scene file joins it, played frame by frame.
using System.Linq;
using Assets.Plugins.JSDataSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    /// <summary>
    /// The exact Log line that marks an interstitial request; the offer tests look for it in Log.
    /// </summary>
    const string Interstitial = "AndroidJavaClass com.evlavia.jelly.MainActivity._ShowInterstit()";
    /// <summary>
    /// Handles to the objects Build assembles, kept so tests can drive the ball and read labels,
    /// animator triggers and the best-score marker.
    /// </summary>
    MagnetoScript ball;
    GameObject avatar;
    Camera cam;
    MeshRenderer marker;
    Text score, coins, best, rolled, price, tapText;
    TapTapAnimationScript tap;
    Animator tapAnim, resultAnim, contAnim;
    TutorialScript tutorial;
    SmallContinueScript cont;
    SmallAdContinueScript adCont;
    ParticleSystem confetti;

    /// <summary>
    /// A plain object for serialized GameObject or Transform fields that no test inspects.
    /// </summary>
    static GameObject G() => new GameObject("o");
    static Text T() => Make<Text>();

    // A road object (obstacle, bonus, coin, block) at the ball's height.
    static T Put<T>(string name, float x, float z, params object[] f) where T : Component
    {
        // The position is set before Make, so the component already sits at its place on the road
        // when Make wakes it.
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, z);
        return Make<T>(g, f);
    }

    /// <summary>
    /// Each Make wakes its component at once, so anything a later component finds on waking has to
    /// be made above it.
    /// </summary>
    void Build(bool tutorialShown = true)
    {
        // Static fields outlive each test instance, so the continue flag and ad flags are set here
        // whatever an earlier test left behind.
        GameStateSingleton.Instance.WasTutorialShowed = tutorialShown;
        SmallContinueScript._canShowContinue = true;
        // A chained assignment: all three flags end up false.
        MagnetTableScript.ifNew = msyandroidCallback.videoAdv = AdScript.ifLoad = false;
        Sfx();
        Make<JSData>();
        Make<AdScript>();
        ball = Make<MagnetoScript>();
        avatar = new GameObject("avatar");
        // The avatar is a child of the ball; glued obstacles end up parented to it, as the
        // small-obstacle test asserts.
        avatar.transform.SetParent(ball.transform);
        Make<MagnetTableScript>(avatar);
        Make<CharacterMagnetoReplace>(avatar);
        cam = Make<Camera>();
        // The MainCamera tag lets Camera.main find it; it starts 10 up and 10 behind the origin.
        cam.gameObject.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 10, -10);
        // Three focus offsets and three position offsets. The direction-block test checks that
        // after a left turn the camera looks along negative x.
        Make<CameraScript>(cam.gameObject, "_follow", ball.transform,
            "_focusOffsets", new[] { new Vector2(0, 10), new Vector2(-10, 0), new Vector2(10, 0) },
            "_positionOffsets", new[] { new Vector2(-10, 0), new Vector2(0, 10), new Vector2(0, -10) });
        HudScript hud = Hud(out best, out score, out coins);
        tapAnim = Make<Animator>();
        (tapText = T()).transform.SetParent(tapAnim.transform);
        tap = Make<TapTapAnimationScript>(tapAnim.gameObject, "_animator", tapAnim);
        Animator tutAnim = Make<Animator>();
        tutorial = Make<TutorialScript>(tutAnim.gameObject, "_tutorialPanels", new RectTransform[0], "_animator", tutAnim);
        marker = Make<MeshRenderer>();
        // The marker's renderer is what BestScoreScript turns on and places at the best distance
        // along the road.
        Make<BestScoreScript>(marker.gameObject, "_renderers", new[] { marker });
        contAnim = Make<Animator>();
        // The price label lets the offer tests read the coin price, for example "17".
        cont = Make<SmallContinueScript>(contAnim.gameObject, "_slider", Make<Slider>(), "_coinsText", price = T());
        adCont = Make<SmallAdContinueScript>(Make<Animator>().gameObject, "_slider", Make<Slider>());
        Make<EndGameScript>("_hud", hud, "_smallContinue", cont, "_smallAdContinue", adCont, "_coinsNum", T(),
            "_coins", Make<PopupScript>(Make<Animator>().gameObject, "_slider", Make<Slider>()), "_url", "http://127.0.0.1:1/");
        resultAnim = Make<Animator>();
        Make<ResultScript>(resultAnim.gameObject, "_canvas", Make<Canvas>(), "_light", G(), "_rolledItems", rolled = T(), "_bestScore", T(),
            "_bestScoreSprite", G(), "_highScoreSprite", G(), "_confetti", confetti = Make<ParticleSystem>(),
            "_spriteRendererBackground", Make<Animator>().gameObject, "_avatarResultContainer", G().transform, "_avatar", avatar,
            "_newLogo", G(), "_settingPanle", G(), "_outButton", G(), "_shareButton", G(), "_shareTimeing", G(), "_shareTimeing_1", G());
        Make<Task>("task_1", Slot(), "task_2", Slot(), "task_3", Slot(), "task_Image", G(), "ach_Image", G(), "image", G());
        // One frame runs every Start before the test acts.
        Engine.Frame();
    }

    // Play, then the overlay's animation event as the host sends it.
    void Play()
    {
        // RestartGame resets the run, but the ball stays put until the overlay's animation event
        // arrives on the next line.
        ball.RestartGame();
        tap.gameObject.SendMessage("InitCountDownNextTime");
    }

    // Rolls into a bigger obstacle with this score (the run's count too) and these coins.
    AObstacleScript Crash(int points, int money)
    {
        // Size 2 is above the ball's size, so contact ends the run rather than gluing. At 20 units
        // a second the ball reaches z 10 in half a second, well inside the Run(1) below.
        AObstacleScript wall = Put<AObstacleScript>("tree", 0, 10, "_size", 2f);
        Play();
        // Set after Play, because RestartGame zeroes CurrentScore; nowScore is set to match.
        GameStateSingleton.Instance.CurrentScore = MagnetTableScript.nowScore = points;
        GameStateSingleton.Instance.TotalCoins = money;
        Engine.Run(1);
        return wall;
    }

    float Z => ball.View.position.z;

    /// <summary>
    /// The z change over one frame times 60; a step of one third of a unit gives 20 units a second.
    /// </summary>
    float Speed()
    {
        float z = Z;
        Engine.Frame();
        return (Z - z) * 60;
    }

    [Fact]
    public void PlayResetsThenOverlayStartsBallHudAndDistance()
    {
        Build();
        GameStateSingleton.Instance.TotalCoins = 3;
        GameStateSingleton.Instance.CurrentScore = 7;
        // RestartGame zeroes the score and keeps the coins, so the HUD shows "0" and "3".
        ball.RestartGame();
        Assert.Equal(0, GameStateSingleton.Instance.CurrentScore);
        Assert.True(HudScript.hud.gameObject.activeSelf);
        Assert.Equal(new[] { "0", "3" }, new[] { score.text, coins.text });
        Assert.Equal("Click on screen", tapText.text);
        Assert.Contains("show", tapAnim.Triggers);
        // A full second without the animation event: the ball has not moved.
        Engine.Run(1);
        Assert.Equal(0, Z);
        tap.gameObject.SendMessage("InitCountDownNextTime");
        Assert.False(tap.gameObject.activeSelf);
        Engine.Run(1);
        // One second after the event the ball is near z 20, which sets the base speed at 20 units
        // a second; the distance follows z.
        Assert.Equal(20, Z, 1f);
        Assert.Equal(Z, GameStateSingleton.Instance.CurrentDistance, 0.5f);
    }

    [Fact]
    public void FirstRunBallWaitsForTutorial()
    {
        Build(tutorialShown: false);
        ball.RestartGame();
        Engine.Run(1);
        Assert.True(tutorial.gameObject.activeSelf);
        Assert.Equal(0, Z);
        // The tap plus 1.1 s finishes the panel-less tutorial and cues the overlay with
        // "showAfterTutorial". The ball still waits for the animation event.
        tutorial.OnTap();
        Engine.Run(1.1f);
        Assert.True(GameStateSingleton.Instance.WasTutorialShowed);
        Assert.Contains("showAfterTutorial", tapAnim.Triggers);
        Assert.Equal(0, Z);
        tap.gameObject.SendMessage("InitCountDownNextTime");
        Engine.Run(1);
        Assert.Equal(20, Z, 1f);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void SmallObstacleIsGluedAndRecordedCoinCollected(bool takenBefore)
    {
        // A stored "taken" flag for the bench means gluing it is no longer new, so ifNew stays
        // false.
        if (takenBefore) PlayerPrefs.SetInt("obstacle_taken_bench", 1);
        Build();
        AObstacleScript bench = Put<AObstacleScript>("bench", 0, 10);
        CoinScript coin = Put<CoinScript>("coin", 0, 20);
        Play();
        // 1.5 s at 20 units a second is 30 units, past the bench at 10 and the coin at 20.
        Engine.Run(1.5f);
        Assert.Equal("1", score.text);
        // One small obstacle raises the ball's size from 1 by 0.1.
        Assert.Equal(1.1f, ball.CurrentSize, 0.001f);
        Assert.Same(avatar.transform, bench.transform.parent);
        Assert.Equal(1, MagnetTableScript.nowScore);
        Assert.Equal(!takenBefore, MagnetTableScript.ifNew);
        Assert.True(GameStateSingleton.Instance.IsObstacleInPrefs("bench"));
        Assert.Equal(1, PlayerPrefs.GetInt("statistcsBench"));
        Assert.Equal("1", coins.text);
        Assert.False(coin.IsEnabled);
        Assert.Equal(30, Z, 1f);
    }

    [Fact]
    public void DirectionBlockTurnsBallCameraBanksDistancePlacesMarker()
    {
        GameStateSingleton.Instance.BestDistance = 50;
        Build();
        DirectionBlockScript block = Put<DirectionBlockScript>("corner", 0, 30, "_direction", BlockDirection.LEFT);
        // The block is inactive through Play and woken right after it.
        block.gameObject.SetActive(false);
        Play();
        block.gameObject.SetActive(true);
        Assert.True(marker.enabled);
        // Best distance 50 is 30 units to the corner plus 20 to the left, so the marker sits at
        // (-20, 0, 30).
        Assert.Equal(new Vector3(-20, 0, 30), marker.transform.position);
        // Five seconds is 100 units: 30 along z, then 70 along negative x, so the distance is 30 -
        // (-70) = 100.
        Engine.Run(5);
        Assert.Equal(30, Z);
        Assert.Equal(-70, ball.View.position.x, 1f);
        Assert.Equal(30 - ball.View.position.x, GameStateSingleton.Instance.CurrentDistance, 1f);
        Assert.True(cam.transform.forward.x < -0.5f);
        // The next run measures from its start again, not from the last corner.
        Play();
        Engine.Run(1);
        Assert.Equal(Z, GameStateSingleton.Instance.CurrentDistance, 1f);
    }

    [Fact]
    public void BiggerObstacleEndsRunSavesBestsCountsUpResult()
    {
        Build();
        // Two small obstacles before the size-2 tree, so the run ends with a score of 2.
        Put<AObstacleScript>("bench", 0, 3);
        Put<AObstacleScript>("box", 0, 5);
        AObstacleScript wall = Put<AObstacleScript>("tree", 0, 10, "_size", 2f);
        Play();
        Engine.Run(0.5f);
        float z = Z;
        // Half a second reaches the tree at z 10; a further 0.1 s leaves z unchanged, showing the
        // ball has stopped.
        Engine.Run(0.1f);
        Assert.Equal(z, Z);
        Assert.False(wall.IsEnabled);
        Assert.Equal(2, GameStateSingleton.Instance.BestScore);
        Assert.Equal("最好成绩 2", best.text);
        Assert.Equal(z, GameStateSingleton.Instance.BestDistance, 0.4f);
        Assert.True(confetti.isPlaying);
        Engine.Run(0.5f);
        Assert.Equal("2", rolled.text);
        // The result animator receives "show" twice over this run and the count-up.
        Assert.Equal(2, resultAnim.Triggers.Count(t => t == "show"));
    }

    // Price 10 + floor(1.2 * score^1.1): 17 at 5, 25 at 10. A ready video wins; a score under 5 offers no continue.
    [Theory]
    [InlineData(5, 17, false, false, "coins 17")]
    [InlineData(5, 16, false, false, "result")]
    [InlineData(10, 24, false, true, "interstitial")]
    [InlineData(5, 99, true, true, "ad")]
    [InlineData(4, 99, false, true, "interstitial")]
    [InlineData(4, 99, true, false, "popup result")]
    public void ContinueOfferFollowsScoreCoinsAndAds(int points, int money, bool video, bool interstitial, string offer)
    {
        Build();
        msyandroidCallback.videoAdv = video;
        AdScript.ifLoad = interstitial;
        // Worked price: 5^1.1 is about 5.87, times 1.2 is 7.04, floored 7, plus 10 gives 17. At 10
        // the same gives 15 + 10 = 25, above the 24 coins held.
        Crash(points, money);
        // Joins a label for every offer on screen, in a fixed order, so cases can expect strings
        // such as "popup result".
        string seen = string.Join(" ", new[] {
            cont.gameObject.activeSelf ? "coins " + price.text : null,
            adCont.gameObject.activeSelf ? "ad" : null,
            Log.Contains(Interstitial) ? "interstitial" : null,
            EndGameScript.egs._coins.gameObject.activeSelf ? "popup" : null,
            resultAnim.Triggers.Contains("show") ? "result" : null }.Where(s => s != null));
        Assert.Equal(offer, seen);
    }

    // Paid, too few coins at pay time, or run out: only paying continues; otherwise the result shows. The next death is offered again.
    [Theory, InlineData("pay"), InlineData("short"), InlineData("wait")]
    public void CoinOfferPaysSkipsOrRunsOut(string choice)
    {
        Build();
        AObstacleScript wall = Crash(5, 17);
        bool enough = choice == "pay";
        // Coins drop to 16, below the price of 17, after the offer is already showing.
        if (choice == "short") GameStateSingleton.Instance.TotalCoins = 16;
        // Six seconds lets the offer's timer run out untouched.
        if (choice == "wait") Engine.Run(6); else cont.PayCoins();
        Assert.Equal(enough ? 0 : choice == "short" ? 16 : 17, GameStateSingleton.Instance.TotalCoins);
        // Paying removes the wall so the run can go on; otherwise it stays active under the result
        // screen.
        Assert.Equal(!enough, wall.gameObject.activeSelf);
        Assert.Equal(!enough, resultAnim.Triggers.Contains("show"));
        Assert.Equal(enough, tapAnim.Triggers.Contains("showCountdown"));
        if (enough)
        {
            Assert.Equal("3", tapText.text);
            tap.gameObject.SendMessage("InitCountDownNextTime");
            Engine.Run(0.5f);
            // Half a second after the event the ball is past z 15, so the run has resumed beyond
            // the wall at 10.
            Assert.True(Z > 15);
        }
        Engine.Run(1);
        // The old triggers are cleared so the next crash's offer is counted alone.
        contAnim.Triggers.Clear();
        Crash(5, 17);
        Assert.Equal(new[] { "show" }, contAnim.Triggers);
    }

    [Theory, InlineData(true), InlineData(false)]
    public void AdOfferDeclineShowsInterstitialTimeOutEnds(bool decline)
    {
        Build();
        msyandroidCallback.videoAdv = true;
        Crash(5, 0);
        Assert.True(adCont.gameObject.activeSelf);
        // The interstitial is made ready only after the offer is already up.
        AdScript.ifLoad = true;
        // Declining leads to an interstitial; letting the six seconds run out shows the result
        // instead.
        if (decline) adCont.NoContinueGame();
        Engine.Run(6);
        Assert.False(adCont.gameObject.activeSelf);
        Assert.Equal(decline, Log.Contains(Interstitial));
        Assert.Equal(!decline, resultAnim.Triggers.Contains("show"));
    }

    [Fact]
    public void MagnetPullsSmallerObstaclesUntilStopSpeedoSpeedsUpAndShakes()
    {
        Build();
        int ends = 0;
        SpeedoScript.SpeedoHandler end = s => ends++;
        SpeedoScript.OnSpeedoEnd += end;
        // The magnet at z 5 lasts one second. The cone at z 15 is reached inside that second,
        // while the cow at z 60 is not.
        Put<MagnetScript>("magnet", 0, 5, "_time", 1f);
        // Both sit 8 units to the side of the ball's path, so only a pull brings them to the ball.
        Transform near = Pulled("Cone", 8, 15), far = Pulled("cow", 8, 60);
        Put<SpeedoScript>("speedo", 0, 80, "_speedoTime", 1f);
        Play();
        // Set after Play, which zeroes it; gluing the cone brings 9 to 10.
        GameStateSingleton.Instance.CurrentScore = 9;
        Engine.Run(1);
        Assert.Same(avatar.transform, near.parent);
        Engine.Run(3.2f);
        // The cow is still at its starting place, so the pull ended with the magnet.
        Assert.Equal(new Vector3(8, 0, 60), far.position);
        Assert.Equal(10, GameStateSingleton.Instance.CurrentScore);
        // Under the speedo the speed doubles from 20 to 40, and the camera leaves x 0 as it
        // shakes.
        Assert.Equal(40, Speed(), 1f);
        Assert.NotEqual(0, cam.transform.position.x);
        Engine.Run(2);
        SpeedoScript.OnSpeedoEnd -= end;
        // OnSpeedoEnd fires once; then the speed is back to 20 and the camera back at x 0.
        Assert.Equal(1, ends);
        Assert.Equal(20, Speed(), 1f);
        Assert.Equal(0, cam.transform.position.x, 0.1f);
    }

    static Transform Pulled(string name, float x, float z)
    {
        AObstacleScript o = Put<AObstacleScript>(name, x, z);
        // The magnet helper on the obstacle's own object is pointed at that obstacle.
        Make<ObjectMagnetScript>(o.gameObject, "_object", o);
        return o.transform;
    }
}
