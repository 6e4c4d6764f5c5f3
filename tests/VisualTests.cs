// The small visual scripts and the Helper extensions.
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;
using Xunit;

public class VisualTests : GameTest
{
    [Fact]
    public void FpsBlinkSpriteCycleShakeAndLightFollowTime()
    {
        new GameObject().AddComponent<Animator>();
        var fps = Make<FPSDisplay>("_fps", Make<Text>());
        // After one second the text ends with "1 1" in dark green. Runs at 1/52 s steps turn it
        // dark blue, and at 1/45 s steps dark red.
        Engine.Run(1f);
        Assert.Equal(new Color(0, 0.5f, 0, 1), fps._fps.color);
        Assert.EndsWith("\n1 1", fps._fps.text);
        Engine.Run(2f, 1f / 52);
        Assert.Equal(new Color(0, 0, 0.5f, 1), fps._fps.color);
        Engine.Run(2f, 1f / 45);
        Assert.Equal(new Color(0.5f, 0, 0, 1), fps._fps.color);

        var text = Make<Text>();
        text.gameObject.AddComponent<Blink>();
        // Blink starts at alpha 0 and is fully visible after 0.25 seconds.
        Assert.Equal(0f, text.color.a);
        Engine.Run(0.25f);
        Assert.Equal(1f, text.color.a);

        var sprites = Enumerable.Range(0, 6).Select(i => new Sprite()).ToArray();
        var glow = Make<SpriteRenderer>();
        glow.gameObject.AddComponent<Guang>().sprites = sprites;
        // With six sprites, 0.5 seconds shows index 3 and a further 0.5 seconds shows index 1, so
        // the index wraps past the last sprite.
        Engine.Run(0.5f);
        Assert.Same(sprites[3], glow.sprite);
        Engine.Run(0.5f);
        Assert.Same(sprites[1], glow.sprite);

        var candy = new GameObject().transform;
        candy.localPosition = new Vector3(1, 2, 0);
        var shake = Make<CandyRandomPosition>("_candy", candy);
        // The first frame deactivates the object, so it must be reactivated before shaking.
        // ResetCandyPosition puts the candy back at (1, 2, 0).
        Engine.Frame();
        Assert.False(shake.gameObject.activeSelf);
        shake.gameObject.SetActive(true);
        shake.StartRandomizePosition();
        Engine.Run(1f);
        Assert.True(candy.localPosition != new Vector3(1, 2, 0));
        shake.ResetCandyPosition();
        Assert.True(candy.localPosition == new Vector3(1, 2, 0));

        var light = Make<DisableLight>();
        light.DisableMe();
        // DisableLight keeps the object active at 0.4 seconds and has hidden it by 0.6 seconds.
        Engine.Run(0.4f);
        Assert.True(light.gameObject.activeSelf);
        Engine.Run(0.2f);
        Assert.False(light.gameObject.activeSelf);
    }

    [Fact]
    public void DressingScriptsSetMaterialsShadowsCameraDepthAndTabletScale()
    {
        Material[] swap = { new Material(Shader.Find("Mobile/Diffuse")) };
        // A parent with a MeshRenderer and a child with a SkinnedMeshRenderer, so the swap must
        // reach child renderers as well.
        Renderer[] Dress<T>() where T : Component
        {
            var g = new GameObject();
            var kid = new GameObject();
            kid.transform.SetParent(g.transform);
            Renderer[] r = { g.AddComponent<MeshRenderer>(), kid.AddComponent<SkinnedMeshRenderer>() };
            Make<T>(g, "_swap", swap);
            return r;
        }
        Renderer[] car = Dress<SwapMaterialsInChild>(), road = Dress<SwapMaterialsRoad>();
        var depth = Make<EnableCameraDepthInForward>();
        Engine.Frame();
        Assert.All(car.Concat(road), r => Assert.Equal(swap, r.materials));
        // Car renderers stop receiving shadows. Road renderers receive shadows but cast none.
        Assert.All(car, r => Assert.False(r.receiveShadows));
        Assert.All(road, r => Assert.True(r.receiveShadows && r.shadowCastingMode == ShadowCastingMode.Off));
        Assert.Equal(DepthTextureMode.Depth, depth.GetComponent<Camera>().depthTextureMode);

        // Made at the default screen size, this scaler gets 800×600. The one made after the screen
        // becomes 1536×2048 gets that resolution, match 1, grid x-spacing 200 with y kept at 30,
        // and row spacing 125.
        var phone = Make<UIScale>(Make<CanvasScaler>().gameObject);
        Screen.width = 1536;
        Screen.height = 2048;
        var grid = Make<GridLayoutGroup>();
        grid.spacing = new Vector2(10, 30);
        var row = Make<HorizontalLayoutGroup>();
        var tablet = Make<UIScale>(Make<CanvasScaler>().gameObject, "_grid", grid, "_buttons", row);
        Assert.True(phone.GetComponent<CanvasScaler>().referenceResolution == new Vector2(800, 600));
        Assert.True(tablet.GetComponent<CanvasScaler>().referenceResolution == new Vector2(1536, 2048));
        Assert.Equal(1f, tablet.GetComponent<CanvasScaler>().matchWidthOrHeight);
        Assert.True(grid.spacing == new Vector2(200, 30));
        Assert.Equal(125f, row.spacing);
    }

    [Fact]
    public void CameraClickPopupVisibilityAndSelectorScriptsReact()
    {
        var glue = Make<GlueCameraScript>();
        // Both the result screen and the pre-start event trigger "move" on the camera animator.
        ResultScript.OnResultShow();
        MagnetoScript.OnPreStart(null);
        Assert.Equal(new[] { "move", "move" }, glue.GetComponent<Animator>().Triggers);

        var ss = Make<Ss>();
        ss.gameObject.SendMessage("OnMouseDown");
        Assert.False(ss.gameObject.activeSelf);

        var canvas = new GameObject { tag = "Can", layer = 5 };
        ((GameObject)Resources.Load("MoveTxt")).AddComponent<DesTxt>();
        Make<CreateText>().CreateTxt();
        var popup = canvas.transform.GetChild(0);
        Assert.Equal(5, popup.gameObject.layer);
        Assert.True(popup.localPosition == Vector3.zero);
        Engine.Run(2.9f);
        Assert.Equal(1, canvas.transform.childCount);
        Engine.Run(0.2f);
        Assert.Equal(0, canvas.transform.childCount);

        var checker = Make<InvisibleCheckerScript>();
        string seen = "";
        checker.OnInvisible = () => seen += "out ";
        checker.OnVisible = () => seen += "in ";
        // The callbacks run in the order the messages arrive.
        checker.gameObject.SendMessage("OnBecameVisible");
        checker.gameObject.SendMessage("OnBecameInvisible");
        Assert.Equal("in out ", seen);

        var cam = new GameObject().transform;
        cam.position = new Vector3(0, 0, -10);
        var avatar = new GameObject().transform;
        avatar.position = new Vector3(5, 0, 0);
        avatar.localScale = Vector3.one * 2;
        var selector = Make<SelectorScript>("_camera", cam);
        // After a frame the selector sits at the avatar's position with scale 1, not the avatar's
        // 2. It faces the camera along (-5, 0, -10), normalized.
        selector.AttachTo(avatar);
        Engine.Frame();
        Assert.True(selector.transform.position == avatar.position && selector.transform.localScale == Vector3.one);
        Assert.True(selector.transform.forward == (cam.position - avatar.position).normalized);
    }

    [Fact]
    public void ShuffleKeepsTheItemsAndRotateTurnsCounterClockwise()
    {
        var list = Enumerable.Range(0, 20).ToList();
        // Shuffle reorders the list in place. Sorting gives back 0 to 19, and with 20 items the
        // same order coming back is very unlikely.
        Helper.Shuffle(list);
        Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));
        Assert.NotEqual(Enumerable.Range(0, 20), list);
        // A 90-degree turn takes (1, 0) to (0, 1), which is counter-clockwise.
        Assert.True(new Vector2(1, 0).Rotate(90) == new Vector2(0, 1));
    }
}
