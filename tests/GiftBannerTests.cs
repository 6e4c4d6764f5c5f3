/*
 * Drives the free-gift banner against a local TimeServer. Scene wires the banner and an
 * EndGameScript to a URL, and the frames of Engine.Run let the start-up check reach the server.
 * Tests then read the timer, the button and the "get now" label, count the banner animator's
 * triggers after MagnetoScript.OnPreStart calls, and check the time stored under
 * EndGameScript.LASTCHECKKEY. A claim goes through the coins panel, which adds ten coins and
 * restarts a twelve-hour countdown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The free-gift banner, the time server, the gift coins and the stored last check.
public class GiftBannerTests : GameTest
{
    /// <summary>The coins panel (hides itself on waking), with its total label.</summary>
    public static CoinsPanelScript Panel(out Text total)
    {
        // The total label sits on a RectTransform object, made first and handed in as a field.
        total = Make<Text>(Make<RectTransform>().gameObject);
        return Make<CoinsPanelScript>("_addCoins", Make<Text>(), "_allCoins", total, "_animator", Make<Animator>(),
            "_animator_Camera", Make<Animator>(), "_cukierekSpriteRendererContainer", new GameObject(), "_canvas", Make<Canvas>());
    }

    Text _timer, _getNow;
    Button _button;
    Animator _animator;
    FreeGiftBannerScript _banner;

    /// <summary>The banner and the end-game script pointed at url; Start (the start-up check) runs on the next frame.</summary>
    void Scene(string url)
    {
        Sfx();
        _timer = Make<Text>(); _getNow = Make<Text>(); _button = Make<Button>(); _animator = Make<Animator>();
        _banner = Make<FreeGiftBannerScript>("_timer", _timer, "_greeGiftText", Make<Text>(), "_getNowText", _getNow,
            "_button", _button, "_animator", _animator, "_mainPanelAnimator", Make<Animator>());
        Make<EndGameScript>("_url", url);
    }

    /// <summary>
    /// Unix seconds, the unit of the stored last check: the tests parse that value and compare it
    /// with this.
    /// </summary>
    static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    /// <summary>
    /// Each call announces one game pre-start, as the ball would; the banner animator is expected
    /// to fire on every fifth.
    /// </summary>
    void PreStarts(int n) { for (int i = 0; i < n; i++) MagnetoScript.OnPreStart(null); }

    [Fact]
    public void GiftIsDueClaimedAndShownEveryFifthGame()
    {
        using TimeServer server = new TimeServer();
        Scene(server.Url);
        CoinsPanelScript panel = Panel(out Text total);
        // A second and a half of frames lets Start finish its check before anything is read.
        Engine.Run(1.5f);

        Assert.False(_timer.enabled);
        Assert.True(_button.interactable);
        bool on = false; // "get now" blinks
        for (int i = 0; i < 15; i++) { Engine.Frame(); on |= _getNow.enabled; }
        Assert.True(on);
        Assert.Empty(_animator.Triggers);

        int n = 0;
        // Up to five pre-starts, stopping at the first trigger, so the test does not depend on how
        // many the start-up already counted.
        while (_animator.Triggers.Count == 0 && n < 5) { MagnetoScript.OnPreStart(null); n++; }
        Assert.Single(_animator.Triggers);

        GameStateSingleton.Instance.TotalCoins = 40000;
        _banner.BannerClicked();
        Assert.True(panel.gameObject.activeSelf);
        panel.AddCoins();
        // The claim stores the current Unix time, read here as a number within five seconds of
        // now.
        Assert.InRange(double.Parse(PlayerPrefs.GetString(EndGameScript.LASTCHECKKEY)), Now() - 5, Now());
        Engine.Run(1);
        Assert.Equal(40010, GameStateSingleton.Instance.TotalCoins);
        Assert.Equal("40010", total.text);
        Engine.Run(1); // the banner switches back to its countdown on a tick that finds "get now" shown
        Assert.True(_timer.enabled);
        Assert.InRange(TimeSpan.Parse(_timer.text), new TimeSpan(11, 59, 57), new TimeSpan(12, 0, 0)); // the next gift
        Assert.False(_button.interactable);

        _animator.Triggers.Clear();
        // After the claim the count starts over: four pre-starts show nothing, and the fifth shows
        // the banner.
        PreStarts(4);
        Assert.Empty(_animator.Triggers);
        PreStarts(1);
        Assert.Single(_animator.Triggers);
    }

    [Fact]
    public void CountsDownFromTheStoredCheck()
    {
        using TimeServer server = new TimeServer();
        // A check an hour ago leaves 11 of the 12 hours, so the timer reads just under 11:00:00.
        PlayerPrefs.SetString(EndGameScript.LASTCHECKKEY, (Now() - 3600).ToString());
        Scene(server.Url);
        Engine.Run(1.2f);
        Assert.InRange(TimeSpan.Parse(_timer.text), new TimeSpan(10, 59, 57), new TimeSpan(11, 0, 0));
        Assert.False(_button.interactable);
    }

    [Fact]
    public void WithoutTheServerTheBannerDoesNotShowItself()
    {
        string url;
        // The server is closed before the scene uses its URL, so the start-up check cannot reach
        // it.
        using (TimeServer closed = new TimeServer()) url = closed.Url;
        PlayerPrefs.SetString(EndGameScript.LASTCHECKKEY, (Now() - 3600).ToString());
        Scene(url);
        Engine.Run(0.5f);
        PreStarts(5);
        Assert.Empty(_animator.Triggers);
    }
}
