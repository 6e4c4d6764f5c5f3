/*
 * Checks single repairs in the game's scripts, each through the script's own public methods. The
 * areas are the popup timer, avatar taps, the coins panel after an ad, the inverted mesh collider,
 * the no-magnet report, the camera offset window and the jar achievement cell. Each test builds
 * only the objects its script needs, with Make or AddComponent. It then reads the effect on a
 * component, on GameStateSingleton or on the captured Log.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static GiftBannerTests;

// Joins mended in the game's scripts, each through the script it mends.
public class MendTests : GameTest
{
    [Fact]
    public void InterruptStopsThePopupTimer()
    {
        GameObject g = new GameObject();
        g.AddComponent<Animator>();
        PopupScript popup = g.AddComponent<PopupScript>();
        Slider slider = Make<Slider>();
        Engine.SetField(popup, "_slider", slider);
        g.SetActive(true);
        popup.Show();
        Engine.Run(1);
        popup.Interrupt();
        float left = slider.value;
        Engine.Run(1);
        // One second into the popup's timer the slider sits near 0.9; after Interrupt a further
        // second must leave it unchanged.
        Assert.InRange(left, 0.85f, 0.95f);
        Assert.Equal(left, slider.value);
    }

    [Fact]
    public void ATapRaisesOnTapAvatarADragDoesNot()
    {
        GameObject g = new GameObject();
        g.AddComponent<TapAvatarScript>();
        List<Transform> taps = new List<Transform>();
        TapAvatarScript.TapAvatarHandler h = taps.Add;
        TapAvatarScript.OnTapAvatar += h;
        // Two press-release pairs, released 9 and 11 pixels from the press: only the 9-pixel one
        // counts as a tap, so just one transform is recorded.
        foreach (float x in new[] { 9f, 11f })
        {
            Input.mousePosition = Vector3.zero;
            g.SendMessage("OnMouseDown");
            Input.mousePosition = new Vector3(x, 0, 0);
            g.SendMessage("OnMouseUp");
        }
        TapAvatarScript.OnTapAvatar -= h;
        Assert.Equal(new[] { g.transform }, taps);
    }

    [Fact]
    public void TheAdPanelCountsUpTheAdOnly()
    {
        Sfx();
        CoinsPanelScript panel = Panel(out Text total);
        GameStateSingleton.Instance.TotalCoins = 110;
        // 110 coins become 145 after two seconds: the ad's 35 coins, and nothing more from
        // SetEarnCoinsPanel or AddCoins.
        panel.InitAnimationAfterAd();
        panel.SetEarnCoinsPanel();
        panel.AddCoins();
        Engine.Run(2);
        Assert.Equal(145, GameStateSingleton.Instance.TotalCoins);
    }

    [Fact]
    public void TheColliderTakesTheInvertedWinding()
    {
        GameObject g = new GameObject();
        // One triangle, 0 1 2; after the call the mesh holds it reversed as 2 1 0, and a
        // MeshCollider has been added.
        g.AddComponent<MeshFilter>().mesh.triangles = new[] { 0, 1, 2 };
        g.AddComponent<AddInvertedMeshCollider>().CreateInvertedMeshCollider();
        Assert.NotNull(g.GetComponent<MeshCollider>());
        Assert.Equal(new[] { 2, 1, 0 }, g.GetComponent<MeshFilter>().mesh.triangles);
    }

    [Fact]
    public void OnlyTheMagnetCancelsTheNoMagnetReport()
    {
        Hud(out _, out _, out _);
        // OnPreStart starts a run with its no-magnet report armed; a score of 10 plus a glued
        // obstacle then writes the report to Log.
        MagnetoScript.OnPreStart(null);
        GameStateSingleton.Instance.CurrentScore = 10;
        const string report = "Social.ReportProgress NoMagnet 100";
        MagnetoScript.OnUseShield(null);
        MagnetoScript.OnObstacleGlued(null, null, 0);
        Assert.Contains(report, Log);
        Log.Clear();
        // Using the magnet, unlike using the shield, cancels the report for the rest of the run.
        MagnetoScript.OnUseMagnet(null);
        MagnetoScript.OnObstacleGlued(null, null, 0);
        Assert.DoesNotContain(report, Log);
    }

    [Fact]
    public void TheCameraOffsetDrainsWithinItsWindow()
    {
        // CameraScript needs a camera tagged MainCamera to be present when it wakes.
        new GameObject { tag = "MainCamera" }.AddComponent<Camera>();
        CameraScript cam = Make<CameraScript>("_follow", new GameObject().transform, "_offsetTime", 0.5f,
            "_focusOffsets", new Vector2[3], "_positionOffsets", new Vector2[3]);
        // After the tutorial ends, seven seconds carry the camera to a z between 19 and 20. A
        // glued obstacle then starts the offset, which has drained back to between 0 and 0.5 four
        // seconds later.
        TutorialScript.OnTutorialFinished();
        Engine.Run(7);
        Assert.InRange(cam.transform.position.z, 19f, 20f);
        MagnetoScript.OnObstacleGlued(null, null, 0);
        Engine.Run(4);
        Assert.InRange(cam.transform.position.z, 0f, 0.5f);
    }

    [Fact]
    public void JarOneGameAchievementsReadTheMarkers()
    {
        GameObject show = new GameObject();
        Text speed = Make<Text>();
        Realization cell = Make<Realization>("hideBtn", new GameObject(), "showBtn", show, "finBtn", new GameObject(),
            "SpeedTxt", speed, "Skill", Make<Image>());
        SaveAchieventData save = Make<SaveAchieventData>();
        // Ten jar games: achievement 8 stays hidden, while 7 shows with "10/10". After thirty, 8
        // shows with "30/30".
        for (int i = 0; i < 10; i++) save.statistcsJar(1);
        cell.finish_Achevment(8);
        Assert.False(show.activeSelf);
        cell.finish_Achevment(7);
        Assert.True(show.activeSelf);
        Assert.Equal("10/10", speed.text);
        for (int i = 0; i < 20; i++) save.statistcsJar(1);
        cell.finish_Achevment(8);
        Assert.True(show.activeSelf);
        Assert.Equal("30/30", speed.text);
    }
}
