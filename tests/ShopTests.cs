// The prize machine, the avatar shop, avatar effects and tones, the rating dialog.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Shortcut to the shared game state. Coins, owned avatars and the current avatar set through
    /// it persist within a test.
    /// </summary>
    static GameStateSingleton Game => GameStateSingleton.Instance;

    static void Own(string avatar)
    {
        // The unlock must come first, because SetCurrentAvatar refuses an avatar that is not
        // bought, as the lion check shows.
        Game.UnlockAvatar(avatar);
        Game.SetCurrentAvatar(avatar);
    }

    [Fact]
    public void PrizeMachineTakes100CoinsForARandomAvatarFromTheTiers()
    {
        AudioSource sfx = Sfx();
        Text name = Make<Text>();
        Transform attach = new GameObject("attach").transform;
        var ball = new GameObject("ball");
        ball.AddComponent<MeshRenderer>();
        // Every serialized field is wired by name. The ball colour list holds only white, so the
        // random pick always has a value.
        var prize = Make<PrizePanelAvatar>("_coins", Make<Text>(), "_avatarName", name,
            "_animator", Make<Animator>(), "_animator_Camera", Make<Animator>(), "_attachAvatar", attach,
            "_data", ScriptableObject.CreateInstance<AvatarData>(), "_canvas", Make<Canvas>(),
            "_ballColor", Make<RandomBallColorScript>(ball, "_randomColors", new[] { Color.white }),
            "_maszynaSpriteRendererContainer", new GameObject("machine"));
        // 99 coins is one short of the 100 price. The machine only plays the "play" sound and
        // keeps the coins.
        Game.TotalCoins = 99;
        prize.InitAnimation();
        prize.TurnOnMachine();
        Assert.Equal(99, Game.TotalCoins);
        Assert.Equal("play", sfx.LastPlayed.name);

        Game.TotalCoins = 250;
        // 250 minus one spin of 100 leaves 150. The second call in the same opening takes nothing.
        prize.TurnOnMachine();
        prize.TurnOnMachine(); // one spin per opening
        Assert.Equal(150, Game.TotalCoins);

        // The tiers' avatars (PrizePanelAvatar picks them by index in AvatarData).
        var tiers = new[] { "pigC", "orange", "ladybug", "bear", "strawberry", "lion", "tiger", "panda", "monkey",
            "fox", "seal", "raspberry", "blueberry", "unicorn", "apple", "disco", "sun", "rock", "bomb" };
        // Each SetAvatar message stands for the animation event. It picks a tier avatar, unlocks
        // it, makes it current, writes its name and adds one instance under attach, so child i
        // belongs to pass i.
        for (int i = 0; i < 100; i++)
        {
            // The name is cleared so each pass proves that SetAvatar writes it again.
            name.text = "";
            prize.gameObject.SendMessage("SetAvatar"); // the machine animation's event
            string a = Game.GetCurrentAvatar();
            Assert.Contains(a, tiers);
            Assert.True(Game.IsAvatarBought(a));
            Assert.NotEqual("", name.text);
            Assert.Equal(a + "(Clone)", attach.GetChild(i).name);
        }
    }

    [Fact]
    public void ShopCarouselShowsTheFrontAvatarBuysWithCoinsAndPlays()
    {
        Sfx();
        Text name = Make<Text>(), price = Make<Text>();
        var root = new GameObject("carousel");
        root.SetActive(false);
        foreach (var n in new[] { "kurczak", "fox", "bomb", "lion" })
        {
            var g = new GameObject(n);
            g.transform.SetParent(root.transform);
            // Each avatar gets a textured material, an audio source and the avatar and tap
            // scripts, which the shop uses for shader swaps and taps.
            g.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(1, 1, TextureFormat.RGB24, false);
            g.AddComponent<AudioSource>();
            g.AddComponent<CharacterAvatar>();
            g.AddComponent<TapAvatarScript>();
        }
        root.AddComponent<CharactersScroller>();
        Animator roseta = Make<Animator>();
        var shop = Make<CharacterActivation>(root, "_coloredShader", Shader.Find("colored"),
            "_grayscaleShader", Shader.Find("gray"), "_avatar", ScriptableObject.CreateInstance<AvatarData>(),
            "_selector", Make<SelectorScript>("_camera", new GameObject("camera").transform),
            "_name", name, "_price", price, "_purchaser", Make<PurchaserScript>(),
            "BuyButton", Make<Button>(), "SelectButton", Make<Button>(), "Roseta", roseta,
            "LoaderVigniete", Make<RectTransform>());
        Engine.Frame();
        // The first child starts in front. Its select button shows because kurczak is already
        // owned.
        Assert.Equal("kurczak", shop.CurrentSelectedAvatar.name);
        Assert.True(shop.SelectButton.gameObject.activeSelf);

        // A drag of 160 px turns the carousel 80 degrees; released, it eases on to the last avatar.
        Input.SetKey(KeyCode.Mouse0, true);
        Engine.Frame();
        // The mouse moves 160 px in one frame while held. One second of easing after release
        // brings lion to the front position (0, 0, -5).
        Input.mousePosition = new Vector3(160, 0, 0);
        Engine.Frame();
        Input.SetKey(KeyCode.Mouse0, false);
        Engine.Run(1);
        Transform lion = root.transform.GetChild(3);
        Assert.True(Vector3.Distance(lion.position, new Vector3(0, 0, -5)) < 0.01f);
        Assert.Equal(lion, shop.CurrentSelectedAvatar);
        // Lion is not owned, so its name shows with price 200, the buy button is visible and the
        // grayscale shader is on its material.
        Assert.Equal("Cool lion ball Coin*200", name.text + " " + price.text);
        Assert.True(shop.BuyButton.gameObject.activeSelf);
        Assert.Equal("gray", lion.GetComponent<MeshRenderer>().material.shader.name);

        // Stands for a press and release on the lion object.
        void Tap()
        {
            lion.gameObject.SendMessage("OnMouseDown");
            lion.gameObject.SendMessage("OnMouseUp");
        }
        Game.TotalCoins = 199;
        // 199 coins is one short of 200, so nothing is bought and lion cannot be made current.
        Tap(); // too few coins
        Assert.False(Game.IsAvatarBought("lion"));
        Assert.False(Game.SetCurrentAvatar("lion"));
        Game.TotalCoins = 250;
        // 250 minus 200 leaves 50. The purchase switches lion to the coloured shader and shows the
        // select button.
        Tap();
        Assert.Equal(50, Game.TotalCoins);
        Assert.True(Game.IsAvatarBought("lion"));
        Assert.Equal("colored", lion.GetComponent<MeshRenderer>().material.shader.name);
        Assert.True(shop.SelectButton.gameObject.activeSelf);

        // A tap on an owned avatar makes it current and triggers "Play" on Roseta. The gameplay
        // scene is loaded only after the second second has passed.
        Tap(); // now it plays
        Assert.Equal("lion", Game.GetCurrentAvatar());
        Assert.Equal(new[] { "Play" }, roseta.Triggers);
        Engine.Run(1);
        Assert.Equal("", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Engine.Run(1);
        Assert.Equal("gameplay", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AvatarEffectsAndTonesSetAtPreStartAndResetOnResult()
    {
        var data = ScriptableObject.CreateInstance<AvatarData>();
        var hsv = ScriptableObject.CreateInstance<ColorHSVData>();
        var cam = Make<Camera>();
        // Stored so the return to the camera's own background can be checked.
        Color sky = cam.backgroundColor;
        var sceneLight = Make<Light>();
        Light ballLight = Make<Light>(), mainLight = Make<Light>();
        ParticleSystem rain = Make<ParticleSystem>();
        var mats = new List<CharacterEffect.MaterialsEffect>();
        var texs = new List<CharacterEffect.TexturesEffect>();
        // One entry each, named Road, Corner and Bridge, holding a blank material and a 1×1
        // texture.
        foreach (var n in new[] { "Road", "Corner", "Bridge" })
        {
            mats.Add(new CharacterEffect.MaterialsEffect { MaterialName = n, Material = new Material((Shader)null) });
            texs.Add(new CharacterEffect.TexturesEffect { TextureName = n, Texture = new Texture2D(1, 1, TextureFormat.RGB24, false) });
        }
        Make<CharacterEffect>("_avatar", data, "_mainCamera", cam, "_rain", rain,
            "_snow", Make<ParticleSystem>(), "_lightsOnScene", sceneLight.gameObject, "_magnetoLight", ballLight,
            "_screenNoise", Make<UnityStandardAssets.ImageEffects.NoiseAndScratches>(), "_materials", mats, "_textures", texs);
        var skin = new Material((Shader)null) { name = "skin" };
        Make<ChangeMaterials>("_mainLight", mainLight, "_HSVData", hsv, "_avatarData", data,
            "_materials", new List<Material> { skin }, "_grayScaleMaterials", new List<Material>());
        var ball = Make<MagnetoScript>();

        Own("bomb"); // ScaryNight
        // RestartGame applies the effect for the owned avatar: scene lights and fog off, the ball
        // light on, a dark background and the vertex-lit skin shader.
        ball.RestartGame();
        Assert.False(sceneLight.enabled || RenderSettings.fog);
        Assert.True(ballLight.enabled);
        Assert.Equal(new Color(0.1f, 0.1f, 0.1f), cam.backgroundColor);
        Assert.Equal("Legacy Shaders/VertexLit", skin.shader.name);
        // OnResultShow undoes the effect: lights and fog come back, the ball light goes off and
        // the stored background returns.
        ResultScript.OnResultShow();
        Assert.True(sceneLight.enabled && RenderSettings.fog);
        Assert.False(ballLight.enabled);
        Assert.Equal(sky, cam.backgroundColor);

        Own("nut"); // SadNovember
        ball.RestartGame();
        Assert.True(rain.isPlaying);

        // With a blank setup the matrix is the identity: the diagonal entries are 1 and _RY is 0.
        // The shadow strength becomes 0.33.
        Own("fox"); // tone Fox: the HSV shader with the setup's matrix (identity for the blank setup)
        ball.RestartGame();
        Assert.Equal("Custom/HSV Simple", skin.shader.name);
        Assert.Equal(0.33f, mainLight.shadowStrength);
        foreach (var (k, v) in new[] { ("_RX", 1f), ("_RY", 0f), ("_GY", 1f), ("_BZ", 1f) })
            Assert.Equal(v, skin.GetFloat(k), 2);

        Own("rock"); // effect and tone GrayScale
        // GrayScale sets the grey shader, shadow strength 0.7 and a gray background. The result
        // screen then restores the vertex-lit shader and strength 1.
        ball.RestartGame();
        Assert.Equal("Custom/GreyScale", skin.shader.name);
        Assert.Equal(0.7f, mainLight.shadowStrength);
        Assert.Equal(Color.gray, cam.backgroundColor);
        ResultScript.OnResultShow();
        Assert.Equal("Legacy Shaders/VertexLit", skin.shader.name);
        Assert.Equal(1f, mainLight.shadowStrength);

        // The HSV image effect starts disabled; enabled, with its sliders set, each rendered frame computes its matrix,
        // and SetHSVData stores the shown setup.
        var effect = Make<HSVColorCorrection>(cam.gameObject, "_HSVData", hsv, "_colorHSV", Channels());
        Engine.Frame();
        Assert.False(effect.enabled);
        // After one rendered frame: red hue 90 gives RX 0.467, green saturation 0.5 gives GY
        // 0.7935 and blue value 2 gives BZ 2.
        effect.enabled = true;
        effect.RedHue = 90;
        effect.GreenSaturation = 0.5f;
        effect.BlueValue = 2;
        Engine.Frame();
        Assert.Equal(0.467f, effect.RX, 3);
        Assert.Equal(0.7935f, effect.GY, 3);
        Assert.Equal(2f, effect.BZ, 3);
        // With Fox selected, SetHSVData stores each channel as (hue, saturation, value). Tiger was
        // not touched and keeps the default (0, 1, 1).
        Engine.SetField(hsv, "_colorSetupName", HSVColorCorrection.ColorSetupName.Fox);
        effect.SetHSVData();
        var fox = hsv.GetAvatarColorToneData(HSVColorCorrection.ColorSetupName.Fox);
        Assert.Equal(new[] { new Vector3(90, 1, 1), new Vector3(0, 0.5f, 1), new Vector3(0, 1, 2) }, new[] { fox.Red, fox.Green, fox.Blue });
        Assert.Equal(new Vector3(0, 1, 1), hsv.GetAvatarColorToneData(HSVColorCorrection.ColorSetupName.Tiger).Red);
    }

    // The effect's red, green and blue channels, as the scene lists them.
    static IList Channels()
    {
        // ColorHue is a nested non-public type, so the List<ColorHue> and its three default
        // entries are built through reflection.
        Type hue = typeof(HSVColorCorrection).GetNestedType("ColorHue", BindingFlags.NonPublic);
        IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(hue));
        for (int i = 0; i < 3; i++) list.Add(Activator.CreateInstance(hue));
        return list;
    }

    [Fact]
    public void RatingDialogGoesToTheAndroidSide()
    {
        // Both calls only forward to the Java class and are logged in call order.
        PELRINEX.AppRater.SetFirstShowTime(48);
        PELRINEX.AppRater.ShowRatingDialog();
        Assert.Equal(new[] { "AndroidJavaClass com.evlavia.jelly.MainActivity.setFirstShowTime(48)",
            "AndroidJavaClass com.evlavia.jelly.MainActivity.showRatingDialog()" }, Log);
    }
}
