/*
 * Runs the avatar shop screen. In Awake it tints every child avatar by purchase state: grayscale
 * for unbought textured ones, colored otherwise, and the selector goes on the saved current
 * avatar. CharacterAvatar calls CheckSelectedAvatar when an avatar reaches the front, which fills
 * the name and price labels, the static copies and the product ID, and shows either Buy or Select.
 * Buy, a tap on the front avatar and Play then act on the one shared _currentSelectedAvatar, so
 * CheckSelectedAvatar must have run first. Play and Back both end in ShowLoaderVigniete, which
 * grows the vignette and loads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterActivation : MonoBehaviour
{
    /// <summary>
    /// Shader that SetColoredAvatar puts on a copied material, for bought avatars and for unbought
    /// ones without a main texture.
    /// </summary>
    [SerializeField] private Shader _coloredShader = null;
    /// <summary>
    /// Moved onto an avatar by SetSelectedAvatar: in Awake for the saved current avatar, and in
    /// Play for the avatar in front.
    /// </summary>
    [SerializeField] private SelectorScript _selector = null;
    /// <summary>
    /// Maps an avatar object's name to the key that CheckSelectedAvatar switches on.
    /// </summary>
    [SerializeField] private AvatarData _avatar = null;
    /// <summary>
    /// Shader that SetGrayscaleAvatar puts on unbought avatars whose material has a main texture.
    /// </summary>
    [SerializeField] private Shader _grayscaleShader = null;
    /// <summary>
    /// Filled by CheckSelectedAvatar; a key with no matching case leaves the previous text in
    /// place.
    /// </summary>
    [SerializeField] private Text _name = null;
    [SerializeField] private Text _price = null;
    /// <summary>
    /// Its Buy is called when the front avatar is tapped while the Buy button is visible.
    /// </summary>
    [SerializeField] private PurchaserScript _purchaser = null;

    public delegate void PlayAvatar();
    /// <summary>
    /// Starts as an empty delegate so Play can invoke it when nothing has subscribed, where a null
    /// delegate would throw; CharacterAvatar instances add and remove AnimateSelected.
    /// </summary>
    public static PlayAvatar OnPlayAvatar = delegate ()
    {

    };

    /// <summary>
    /// Points at the instance that most recently ran Awake.
    /// </summary>
    public static CharacterActivation CA;

    public Button BuyButton, SelectButton;
    public Animator Roseta;
    /// <summary>
    /// Scaled up by ShowLoaderVigniete; only its x scale is tested to end the growth.
    /// </summary>
    public RectTransform LoaderVigniete;
    /// <summary>
    /// Static copies of the last name, price and product ID written by CheckSelectedAvatar,
    /// readable without a reference to this component.
    /// </summary>
    public static string _pricetext;
    public static string _nametext;
    public static string _productID;

    /// <summary>
    /// Static, so every instance shares it and it keeps its value after this component is
    /// destroyed; it is null until CheckSelectedAvatar first runs, and Buy and Play dereference it.
    /// </summary>
    public static Transform _currentSelectedAvatar;
    public Transform CurrentSelectedAvatar { get { return _currentSelectedAvatar; } }

    void Awake()
    {
        CA = this;

        // Subscribed in Awake and removed in OnDestroy rather than on enable and disable, so taps
        // are still handled while the object is inactive.
        TapAvatarScript.OnTapAvatar += CheckTap;

        // Relies on GameStateSingleton.Instance being usable during Awake and on every direct
        // child carrying a MeshRenderer.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (!GameStateSingleton.Instance.IsAvatarBought(transform.GetChild(i).transform.name))
            {
                // An unbought avatar turns grayscale only when its material has a main texture;
                // untextured ones get the colored shader.
                if (transform.GetChild(i).GetComponent<MeshRenderer>().material.mainTexture)
                {
                    SetGrayscaleAvatar(transform.GetChild(i).GetComponent<MeshRenderer>());
                }
                else
                {
                    SetColoredAvatar(transform.GetChild(i).GetComponent<MeshRenderer>());
                }
            }
            else if (GameStateSingleton.Instance.GetCurrentAvatar() == transform.GetChild(i).transform.name)
            {
                SetSelectedAvatar(transform.GetChild(i));
            }
            else
            {
                SetColoredAvatar(transform.GetChild(i).GetComponent<MeshRenderer>());
            }
        }
    }

    void OnDestroy()
    {
        TapAvatarScript.OnTapAvatar -= CheckTap;
    }

    /// <summary>
    /// A tap counts only on the avatar already in front. Which button is active decides whether the
    /// tap buys or plays; with neither (Play has hidden both) it does nothing.
    /// </summary>
    private void CheckTap(Transform avatar)
    {
        if (_currentSelectedAvatar == avatar)
        {
            if (BuyButton.gameObject.activeSelf)
            {
                _purchaser.Buy();
            }
            else if (SelectButton.gameObject.activeSelf)
            {
                Play();
            }
        }
    }

    /// <summary>
    /// Called by CharacterAvatar once each time an avatar comes within range of the front point.
    /// The switch key comes from _avatar, but the bought check below uses the raw object name.
    /// </summary>
    public void CheckSelectedAvatar(Transform avatar)
    {
        _currentSelectedAvatar = avatar;

        // Cases set the display name, the price text and a product ID string numbered from 1. A
        // key that matches no case changes none of them, so the labels keep the previous avatar's
        // values while the buttons below still update.
        switch (_avatar.GetAvatarName(avatar.name))
        {
            case "sun":
                _name.text = "Sun";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "1";
                break;
            case "apple":
                _name.text = "Apple ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "2";
                break;

            case "orange":
                _name.text = "Sweet orange ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "3";
                break;

            case "strawberry":
                _name.text = "Strawberry ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "4";
                break;

            case "tomato":
                _name.text = "Tomato ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "5";
                break;

            case "fox":
                _name.text = "Fox ball";
                _price.text = "Coin*500";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "6";
                break;

            case "ladybug":
                _name.text = "Ladybug ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "7";
                break;

            case "lion":
                _name.text = "Cool lion ball";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "8";
                break;

            case "seal":
                _name.text = "Seal ball";
                _price.text = "Coin*500";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "9";
                break;

            case "pig":
                _name.text = "Pig ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "10";
                break;

            case "mouse":
                _name.text = "Mouse ball";
                _price.text = "Coin*1000";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "11";
                break;

            case "tiger":
                _name.text = "Cute tiger ball";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "12";
                break;

            case "bear":
                _name.text = "Bear ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "13";
                break;

            case "monkey":
                _name.text = "Monkey ball";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "14";
                break;

            case "koala":
                _name.text = "Koala ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "15";
                break;

            case "puppy":
                _name.text = "Dog ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "16";
                break;

            case "kitten":
                _name.text = "Cat ball";
                _price.text = "Coin*500";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "17";
                break;

            case "panda":
                _name.text = "Panda ball";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "18";
                break;

            case "unicorn":
                _name.text = "Unicorn ball";
                _price.text = "Coin*1000";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "19";
                break;

            case "chicken":
                _name.text = "chicken ball";
                _productID = "20";
                break;

            case "pitchy":
                _name.text = "Baseball";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "21";
                break;

            case "tenny":
                _name.text = "Tennis";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "22";
                break;

            case "volly":
                _name.text = "Volleyball";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "23";
                break;

            case "footy":
                _name.text = "Football";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "24";
                break;

            case "snooky":
                _name.text = "Billiard";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "25";
                break;

            case "bowly":
                _name.text = "Bowling";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "26";
                break;

            case "spaldy":
                _name.text = "Basketball";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "27";
                break;

            case "rock":
                _name.text = "Rock";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "28";
                break;

            case "earth":
                _name.text = "Earth";
                _price.text = "Coin*500";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "29";
                break;

            case "nut":
                _name.text = "Nut";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "30";
                break;

            case "raspberry":
                _name.text = "Raspberry ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "31";
                break;
            case "blueberry":
                _name.text = "Blueberry ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "32";
                break;
            case "praline":
                _name.text = "Sugar ball";
                _price.text = "Coin*500";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "33";
                break;
            case "bomb":
                _name.text = "Bomb ball";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "34";
                break;
            case "magic ball":
                _name.text = "Magic ball";
                _price.text = "Coin*500";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "35";
                break;
            case "disco":
                _name.text = "Dance ball";
                _price.text = "Coin*200";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "36";
                break;
            case "watermelon":
                _name.text = "Watermelon ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "37";
                break;
            case "mango":
                _name.text = "Mango ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "38";
                break;
            case "lemon":
                _name.text = "Lemon ball";
                _price.text = "Coin*100";
                _nametext = _name.text;
                _pricetext = _price.text;
                _productID = "39";
                break;

            default:
                break;
        }

        // Bought shows Select and unbought shows Buy, so exactly one button is active afterwards;
        // CheckTap relies on that to choose between buying and playing.
        if (GameStateSingleton.Instance.IsAvatarBought(_currentSelectedAvatar.name))
        {
            BuyButton.gameObject.SetActive(false);
            SelectButton.gameObject.SetActive(true);
        }
        else
        {
            BuyButton.gameObject.SetActive(true);
            SelectButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Records the purchase of the avatar in front, swaps Buy for Select and recolors that avatar.
    /// The loop finds the avatar only if it is a direct child of this object.
    /// </summary>
    public void Buy()
    {
        // Throws if no avatar has been selected yet, because _currentSelectedAvatar is still null.
        GameStateSingleton.Instance.BuyAvatar(_currentSelectedAvatar.name);
        BuyButton.gameObject.SetActive(false);
        SelectButton.gameObject.SetActive(true);

        foreach (Transform avatar in transform)
        {
            if (avatar == _currentSelectedAvatar)
            {
                SetColoredAvatar(avatar.GetComponent<MeshRenderer>());
            }
        }
    }

    /// <summary>
    /// Records no purchase itself. It switches the buttons only when avatarName matches the avatar
    /// in front, then recolors the avatar in front.
    /// </summary>
    public void Buy(string avatarName)
    {
        if (_currentSelectedAvatar.name == avatarName)
        {
            BuyButton.gameObject.SetActive(false);
            SelectButton.gameObject.SetActive(true);
        }

        foreach (Transform avatar in transform)
        {
            if (avatar == _currentSelectedAvatar)
            {
                SetColoredAvatar(avatar.GetComponent<MeshRenderer>());
            }
        }
    }

    /// <summary>
    /// Recolors every direct child whose name equals the given name exactly. Several children with
    /// that name are all recolored, and no match changes nothing.
    /// </summary>
    public void restoreALL(string name)
    {
        foreach (Transform avatar in transform)
        {
            if (avatar.name.Equals(name))
            {
                SetColoredAvatar(avatar.GetComponent<MeshRenderer>());
            }
        }
    }

    /// <summary>
    /// Plays the click sound and starts the transition with no delay, ending in the same gameplay
    /// scene that Play loads.
    /// </summary>
    public void Back()
    {
        SFXControllerScript.Instance.Play("play");
        StartCoroutine(ShowLoaderVigniete(0));
    }

    /// <summary>
    /// Attaches the selector and saves the front avatar as current, then fires OnPlayAvatar, so
    /// CharacterAvatar instances flagged as being in front start rotating to a fixed angle. Throws
    /// if nothing is selected.
    /// </summary>
    public void Play()
    {
        SetSelectedAvatar(_currentSelectedAvatar);
        GameStateSingleton.Instance.SetCurrentAvatar(_currentSelectedAvatar.name);
        OnPlayAvatar();
        Roseta.SetTrigger("Play");
        BuyButton.gameObject.SetActive(false);
        SelectButton.gameObject.SetActive(false);
        // Unlike Back, waits one second before the vignette starts growing.
        StartCoroutine(ShowLoaderVigniete(1));
        SFXControllerScript.Instance.Play("select");
    }

    /// <summary>
    /// Copies the renderer's material before changing the shader, so only this renderer is
    /// affected; the material it replaces is destroyed.
    /// </summary>
    private void SetColoredAvatar(MeshRenderer renderer)
    {
        Material mat = new Material(renderer.material);
        mat.shader = _coloredShader;
        Destroy(renderer.material);
        renderer.material = mat;
    }

    /// <summary>
    /// Same copy-and-destroy steps as SetColoredAvatar, using the grayscale shader.
    /// </summary>
    private void SetGrayscaleAvatar(MeshRenderer renderer)
    {
        Material mat = new Material(renderer.material);
        mat.shader = _grayscaleShader;
        Destroy(renderer.material);
        renderer.material = mat;
    }

    private void SetSelectedAvatar(Transform avatar)
    {
        _selector.AttachTo(avatar);
    }

    /// <summary>
    /// Waits waitForLoad seconds, then each frame moves the vignette scale a fraction
    /// Time.deltaTime * 4 of the way toward 2. Lerp approaches 2 without reaching it, so the loop
    /// exits at 1.9. From scale 1 at 60 fps, each frame closes about 6.7% of the gap, which falls
    /// below 0.1 after roughly 34 frames, about 0.57 s. A frame long enough to make the fraction 1
    /// or more jumps straight to 2, because Vector3.Lerp clamps it. A vignette already at 1.9 or
    /// above skips the loop.
    /// </summary>
    private System.Collections.IEnumerator ShowLoaderVigniete(int waitForLoad)
    {
        yield return new WaitForSeconds(waitForLoad);

        while (LoaderVigniete.localScale.x < 1.9f)
        {
            LoaderVigniete.localScale = Vector3.Lerp(LoaderVigniete.localScale, Vector3.one * 2, Time.deltaTime * 4);
            yield return null;
        }

        // Loads by name in single mode, which destroys this scene's objects, including this
        // component.
        SceneManager.LoadScene("gameplay");
    }
}
