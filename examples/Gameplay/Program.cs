// The start: does the host's part (Unity's player) and no more. It builds the gameplay scene in code
// as the scene file would, plays one run at 60 frames a second and prints the HUD and result screen.
using System;
using Assets.Plugins.JSDataSDK;
using UnityEngine;
using UnityEngine.UI;

using var server = new TimeServer();
var root = new GameObject("gameplay");
root.SetActive(false); // the scene wakes as a whole once built, as a loaded scene does

GameObject O(string name, Transform parent = null, float x = 0, float z = 0)
{
    var g = new GameObject(name);
    g.transform.SetParent(parent ?? root.transform, false);
    g.transform.localPosition = new Vector3(x, 0, z);
    return g;
}
T C<T>(GameObject g, params object[] fields) where T : Component
{
    var c = g.AddComponent<T>();
    for (int i = 0; i < fields.Length; i += 2) Engine.SetField(c, (string)fields[i], fields[i + 1]);
    return c;
}
T K<T>(string name, GameObject parent) where T : Component => C<T>(O(name, parent.transform));
Text T(string name, GameObject parent) => K<Text>(name, parent);
Animator A(GameObject g) => C<Animator>(g);

// Services: sound, the SDK bridge, the trial counter with its time UI and buy screen (inactive).
var sfx = O("SFX");
C<AudioSource>(sfx); C<AudioHighPassFilter>(sfx); C<SFXControllerScript>(sfx);
var sdk = O("msyandroidCallback");
C<JSData>(sdk); C<msyandroidCallback>(sdk); C<AdScript>(sdk);
var charge = O("ChargeManagement");
var timeUI = O("TimeUI", charge.transform);
var buyUI = O("BuyUI", charge.transform);
C<BuyUI>(buyUI);
buyUI.SetActive(false);
var minutes = T("Minute", timeUI); var seconds = T("Second", timeUI);
C<ChargeManagement>(charge, "buyUI", buyUI, "timeUI", timeUI, "texMinute", minutes, "texSecond", seconds);

// The ball, with its avatar table on a child.
var ball = C<MagnetoScript>(O("Magneto"));
var avatar = O("Avatar", ball.transform);
C<MagnetTableScript>(avatar); C<CharacterMagnetoReplace>(avatar);

// The road: up along z to a corner block that turns right, then along x at z = 70. Obstacles grow
// along it; two lie off the road, for the magnet to pull in; the cow is too big.
void Obstacle(string name, float size, float x, float z)
{
    var g = O(name, null, x, z);
    C<ObjectMagnetScript>(g, "_object", C<AObstacleScript>(g, "_size", size));
}
Obstacle("Cone", 0.5f, 0, 10); Obstacle("bench", 0.8f, 0, 20); Obstacle("box", 1f, 0, 30);
Obstacle("donica", 1.2f, 0, 40); Obstacle("dog", 0.6f, 6, 45); Obstacle("barykada", 1.3f, 0, 50);
Obstacle("pig", 0.7f, -6, 58); Obstacle("worSmieci", 1.4f, 15, 70); Obstacle("cat", 1.5f, 25, 70);
Obstacle("tree", 1.6f, 35, 70); Obstacle("cow", 3f, 55, 70);
foreach (var z in new[] { 5, 15, 25, 45, 55, 65 }) C<CoinScript>(O("Coin", null, 0, z));
foreach (var x in new[] { 5, 20, 30, 45 }) C<CoinScript>(O("Coin", null, x, 70));
C<MagnetScript>(O("Magnet", null, 0, 35));
C<DirectionBlockScript>(O("DirectionBlock", null, 0, 70), "_direction", BlockDirection.RIGHT);

// Camera, following the ball.
var cam = O("Main Camera");
cam.tag = "MainCamera";
cam.transform.position = new Vector3(0, 12, -15);
C<Camera>(cam);
var focus = new Vector2[] { new Vector2(0, 10), new Vector2(0, 10), new Vector2(0, 10) };
var place = new Vector2[] { new Vector2(-15, 0), new Vector2(-15, 0), new Vector2(-15, 0) };
C<CameraScript>(cam, "_follow", ball.transform, "_focusOffsets", focus, "_positionOffsets", place);

// HUD, best-score marker, main panel with its Play button, free-gift banner.
var hud = O("Hud");
A(hud);
var hudBest = T("BestScore", hud); var hudScore = T("CurrentScore", hud); var hudCoins = T("Coins", hud);
var hudScript = C<HudScript>(hud, "_bestScore", hudBest, "_currentScore", hudScore, "_screenshotScore", T("ScreenshotScore", hud), "_coins", hudCoins);
var marker = O("BestScoreMarker");
C<BestScoreScript>(marker, "_renderers", new[] { K<MeshRenderer>("Line", marker) });
var main = O("MainPanel");
var mainAnimator = A(main);
var play = K<Button>("Play", main);
play.onClick.AddListener(ball.RestartGame); // the scene's persistent calls on the Play button
play.onClick.AddListener(ball.PlayRestartGameSound);
var banner = O("FreeGiftBanner");
C<FreeGiftBannerScript>(banner, "_timer", T("Timer", banner), "_greeGiftText", T("FreeGift", banner), "_getNowText", T("GetNow", banner),
    "_button", C<Button>(banner), "_animator", A(banner), "_mainPanelAnimator", mainAnimator);

// Overlay and tutorial.
var tap = O("TapTap");
T("Label", tap);
C<TapTapAnimationScript>(tap, "_animator", A(tap));
var tutorial = O("Tutorial");
var pages = new RectTransform[3];
for (int i = 0; i < 3; i++) (pages[i] = K<RectTransform>("Page" + i, tutorial)).anchoredPosition = new Vector2(915 * i, 0);
C<TutorialScript>(tutorial, "_tutorialPanels", pages, "_group", C<CanvasGroup>(tutorial), "_animator", A(tutorial));

// End of the run: continue offers, popups, the coins panel.
var end = O("EndGame");
GameObject Panel(string name) { var g = O(name, end.transform); A(g); return g; }
Slider S(GameObject g) => K<Slider>("Slider", g);
var cont = Panel("ContinueUI");
var continueUI = C<ContinueUIScript>(cont, "_slider", S(cont), "_coinsText", T("Coins", cont), "_coinsButton", K<Button>("Pay", cont),
    "_payCoinsIcon", K<Image>("Icon", cont), "_payCoinsText", T("PayText", cont));
var small = Panel("SmallContinue");
var smallContinue = C<SmallContinueScript>(small, "_slider", S(small), "_coinsText", T("Coins", small));
var ad = Panel("SmallAdContinue");
var adContinue = C<SmallAdContinueScript>(ad, "_adButton", K<Button>("Watch", ad), "_slider", S(ad));
PopupScript Popup(string name) { var g = Panel(name); return C<PopupScript>(g, "_slider", S(g)); }
var prize = Popup("Prize"); var gift = Popup("Gift"); var coinsPopup = Popup("Coins");
var panel = O("CoinsPanel", end.transform);
var giftCoins = C<CoinsPanelScript>(panel, "_addCoins", T("Add", panel), "_allCoins", T("All", panel), "_animator", A(panel),
    "_animator_Camera", cam.AddComponent<Animator>(), "_giftPopup", gift, "_coinsPopup", coinsPopup,
    "_cukierekSpriteRendererContainer", O("Candy", panel.transform), "_canvas", C<Canvas>(panel));
C<EndGameScript>(end, "_hud", hudScript, "_continue", continueUI, "_smallContinue", smallContinue,
    "_smallAdContinue", adContinue, "_prize", prize, "_gift", gift, "_coins", coinsPopup, "_giftCoins", giftCoins,
    "_coinsNum", T("CoinsNum", end), "_overSetp", O("OverStep", end.transform), "_rank", T("Rank", end), "_parcent", T("Percent", end),
    "_url", server.Url);

// Result screen: its avatar is the ball's avatar child.
var result = O("Result");
A(result);
var light = O("Light", result.transform);
C<Light>(light); C<DisableLight>(light);
GameObject Group(string name) { var g = O(name, result.transform); C<CanvasGroup>(g); return g; }
var rolled = T("RolledItems", result); var best = T("BestScore", result);
var highScore = O("HighScore", result.transform);
var background = O("Background", result.transform);
A(background);
var settingPanel = Group("SettingPanel");
C<ResultScript>(result, "_light", light, "_rolledItems", rolled, "_bestScore", best, "_bestScoreSprite", O("BestScoreSprite", result.transform),
    "_highScoreSprite", highScore, "_confetti", K<ParticleSystem>("Confetti", result), "_spriteRendererBackground", background,
    "_avatarResultContainer", O("AvatarContainer", result.transform).transform, "_avatar", avatar, "_newLogo", O("New", result.transform),
    "_settingsPanle", Group("SettingsPanel"), "_sharePanle", Group("SharePanel"), "_settingPanle", settingPanel,
    "_outButton", O("Out", settingPanel.transform), "_shareButton", O("Share", settingPanel.transform),
    "_shareTimeing", O("ShareTiming", result.transform), "_shareTimeing_1", O("ShareTiming1", result.transform),
    "_canvas", C<Canvas>(result), "_magneto", ball, "_coins", coinsPopup.gameObject, "_prize", prize.gameObject, "_mainPanel", mainAnimator);

// Daily tasks: three slots with the child nodes Task finds, the "Can" canvas for its popups.
GameObject Slot(int n)
{
    var g = O("Task" + n);
    foreach (var b in new[] { "ButtonShow", "ButtonHide", "ButtonFinish" }) O(b, g.transform);
    T("TaskReward", g); T("TaskDescribe", g); K<Image>("TaskSli", g); T("Speedofprogress", g);
    return g;
}
var can = O("Canvas");
can.tag = "Can";
C<Canvas>(can);
C<CreateText>(O("CreateText"));
C<Task>(O("Task"), "task_1", Slot(1), "task_2", Slot(2), "task_3", Slot(3), "task_Image", O("TaskImage"), "ach_Image", O("AchImage"), "image", O("Image"));

root.SetActive(true); // the scene loads: every object wakes

bool TrialOver()
{
    if (!buyUI.activeSelf) return false;
    Console.WriteLine("The trial is over: the buy screen shows. (Its Buy goes to billing, which is not here.)");
    return true;
}
bool Run(float seconds, Func<bool> until = null)
{
    for (int i = 0; i < seconds * 60 && (until == null || !until()); i++)
    {
        if (TrialOver()) return false;
        Engine.Frame(1f / 60);
    }
    return !TrialOver();
}

if (!Run(1)) return; // the main menu, before Play
play.onClick.Invoke();
Engine.Frame(1f / 60);
// On a first run the tutorial shows and the ball waits: the player taps through its pages.
if (tutorial.activeSelf) Console.WriteLine("A first run: the tutorial shows; the player taps through its pages.");
for (int i = 0; tutorial.activeSelf && !GameStateSingleton.Instance.WasTutorialShowed && i < 10; i++)
{
    tutorial.SendMessage("OnTap");
    if (!Run(1.2f)) return;
}
tap.SendMessage("InitCountDownNextTime"); // the overlay's animation event: the ball starts
bool over = false;
MagnetoScript.OnGameOver += m => over = true;
if (!Run(120, () => over)) return;
Console.WriteLine("The ball hit something bigger: " + (ad.activeSelf ? "the continue-with-an-ad offer shows" :
    small.activeSelf ? "the continue-with-coins offer shows" : "no continue offer") + "; the player lets it run out.");
if (!Run(10)) return;

var game = GameStateSingleton.Instance;
Console.WriteLine();
Console.WriteLine("HUD: score " + hudScore.text + ", coins " + hudCoins.text + ", " + hudBest.text);
Console.WriteLine("Result screen: rolled items " + rolled.text + (highScore.activeSelf ? ", new high score!" : ", best score " + best.text));
Console.WriteLine("Coins collected this run: " + EndGameScript.getCoins);
Console.WriteLine("Distance: " + game.CurrentDistance.ToString("0.0") + " (best " + game.BestDistance.ToString("0.0") + ")");
Console.WriteLine("Trial left: " + minutes.text + " min " + seconds.text + " s");
