/*
 * Runs a prize machine that trades coins for a random avatar. InitAnimation opens the panel, tints
 * the ball, shows the coin total and raises OnInitPrizeHandler, and TurnOnMachine then charges
 * _costOfMachine once per opening. SetAvatar picks a weighted random prefab, reports a matching
 * achievement if its name parses as one, spawns and labels it, and unlocks and selects it in
 * GameStateSingleton. Skip, also reached through PlayWithNewAvatar, closes the gift popup, hides
 * the panel, destroys the spawned avatar and re-enables the machine for the next opening.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class PrizePanelAvatar : MonoBehaviour
{
    public delegate void PrizeHandler(String newAvatar);
    /// <summary>
    /// Empty lambda defaults let both events be raised without null checks.
    /// </summary>
    public static PrizeHandler OnSelectedNewAvatar = (a) => { };
    public delegate void InitPrizeHandler();
    public static InitPrizeHandler OnInitPrizeHandler = () => { };

    [SerializeField]
    private Text _coins;
    [SerializeField]
    private Text _avatarName;
    [SerializeField]
    private Animator _animator;
    [SerializeField]
    private Animator _animator_Camera;
    [SerializeField]
    private int _costOfMachine = 100;
    [SerializeField]
    private PopupScript _giftPopup;
    [SerializeField]
    private Transform _attachAvatar;
    [SerializeField]
    private AvatarData _data;
    [SerializeField]
    private RandomBallColorScript _ballColor;
    [SerializeField]
    private GameObject _maszynaSpriteRendererContainer;

    private GameObject _avatar;
    private String _newAvatarName;
    private bool _alreadyUsed;

    [SerializeField]
    private Canvas _canvas;

    private void Awake()
    {
        gameObject.SetActive(false);
    }

    public void InitAnimation()
    {
        _canvas.renderMode = RenderMode.ScreenSpaceCamera;
        gameObject.SetActive(true);
        _maszynaSpriteRendererContainer.SetActive(true);
        // A new ball color on each opening.
        _ballColor.RandomizeColor();

        _animator.SetTrigger("show");
        _animator_Camera.SetTrigger("show");

        _coins.text = GameStateSingleton.Instance.TotalCoins.ToString();

        OnInitPrizeHandler();
        SFXControllerScript.Instance.Play("play");
        SFXControllerScript.Instance.EnableHighPass();
    }

    public void Skip()
    {
        SFXControllerScript.Instance.Play("play");
        // Clearing this lets TurnOnMachine charge again the next time the panel opens.
        _alreadyUsed = false;
        _giftPopup.HideGiftPopup();
        _animator.SetTrigger("hide");
        _animator_Camera.SetTrigger("hide");

        // Only the spawned avatar object is destroyed; the unlock and selection made in SetAvatar
        // persist.
        if (_avatar != null)
        {
            Destroy(_avatar);
            _avatar = null;
        }
    }

    public void PlayWithNewAvatar()
    {
        Skip();
    }

    public void TurnOnMachine()
    {
        // One use per opening, and only if coins cover the cost: with cost 100, 150 coins leave
        // 50, while 99 coins return with nothing changed.
        if (_alreadyUsed || _costOfMachine > GameStateSingleton.Instance.TotalCoins)
        {
            return;
        }
        GameStateSingleton.Instance.TotalCoins -= _costOfMachine;
        _coins.text = GameStateSingleton.Instance.TotalCoins.ToString();
        _alreadyUsed = true;
        _animator.SetTrigger("show");
        _animator_Camera.SetTrigger("show");
        SFXControllerScript.Instance.Play("buy");
        SFXControllerScript.Instance.Play("machine");
    }

    public void SetAvatar()
    {
        String avatar = RandomAvatar();

        if (avatar == null)
        {
            return;
        }

        // The display name doubles as an achievement key: Enum.Parse is case-sensitive and throws
        // for a name that is not a member, and the catch logs it so spawning continues.
        try
        {
            GCControler.Achivements a = (GCControler.Achivements)Enum.Parse(typeof(GCControler.Achivements), _data.GetAvatarName(avatar));
            GCControler.GCReportAchivement(a, 100);
        }
        catch (Exception ex)
        {
            Debug.Log("no Enum entry " + ex.Message);
        }

        Debug.Log(avatar);
        // Loads the prefab named by RandomAvatar from Resources/Characters and spawns it at the
        // panel's position.
        _avatar = Instantiate(Resources.Load("Characters/" + avatar), transform.position, Quaternion.identity) as GameObject;
        _avatar.transform.localScale = Vector3.one * 1.75f;
        // Assigning parent keeps the world pose, so the 1.75 scale set just before survives as
        // world size, and local position and rotation are reset afterwards to sit exactly on
        // _attachAvatar.
        _avatar.transform.parent = _attachAvatar;
        _avatar.transform.localPosition = Vector3.zero;
        _avatar.transform.localRotation = Quaternion.identity;
        // Puts the avatar on the panel's layer, so any camera culling mask that includes the panel
        // includes it too.
        _avatar.layer = gameObject.layer;

        // Maps the data's avatar name to the label shown; a name with no case leaves the previous
        // label text in place.
        switch (_data.GetAvatarName(avatar))
        {
            case "sun":
                _avatarName.text = "太 阳";
                break;
            case "apple":
                _avatarName.text = "苹 果 球";
                break;
            case "orange":
                _avatarName.text = "甜 橙 球";
                break;
            case "strawberry":
                _avatarName.text = "草 莓 球";
                break;
            case "tomato":
                _avatarName.text = "番 茄 球";
                break;
            case "fox":
                _avatarName.text = "狐 狸 球";
                break;
            case "ladybug":
                _avatarName.text = "瓢 虫 球";
                break;
            case "lion":
                _avatarName.text = "酷 狮 球";
                break;
            case "seal":
                _avatarName.text = "海 豹 球";
                break;
            case "pig":
                _avatarName.text = "猪 猪 球";
                break;
            case "mouse":
                _avatarName.text = "老 鼠 球";
                break;
            case "tiger":
                _avatarName.text = "萌 虎 球";
                break;
            case "bear":
                _avatarName.text = "熊 熊 球";
                break;
            case "monkey":
                _avatarName.text = "猴 子 球";
                break;
            case "koala":
                _avatarName.text = "考 拉 球";
                break;
            case "puppy":
                _avatarName.text = "狗 狗 球";
                break;
            case "kitten":
                _avatarName.text = "猫 猫 球";
                break;
            case "panda":
                _avatarName.text = "熊 猫 球";
                break;
            case "unicorn":
                _avatarName.text = "独 角 兽 球";
                break;
            case "chicken":
                _avatarName.text = "帅 鸡 球";
                break;
            case "pitchy":
                _avatarName.text = "棒 球";
                break;
            case "tenny":
                _avatarName.text = "网 球";
                break;
            case "volly":
                _avatarName.text = "排 球";
                break;
            case "footy":
                _avatarName.text = "足 球";
                break;
            case "snooky":
                _avatarName.text = "台 球";
                break;
            case "bowly":
                _avatarName.text = "保 龄 球";
                break;
            case "spaldy":
                _avatarName.text = "篮 球";
                break;
            case "rock":
                _avatarName.text = "巨 石";
                break;
            case "earth":
                _avatarName.text = "地 球";
                break;
            case "nut":
                _avatarName.text = "坚 果";
                break;
            case "raspberry":
                _avatarName.text = "木 莓 球";
                break;
            case "blueberry":
                _avatarName.text = "蓝 莓 球";
                break;
            case "praline":
                _avatarName.text = "糖 仁 球";
                break;
            case "bomb":
                _avatarName.text = "炸 弹 球";
                break;
            case "magic ball":
                _avatarName.text = "魔 法 球";
                break;
            case "disco":
                _avatarName.text = "舞 会 球";
                break;
            case "watermelon":
                _avatarName.text = "西 瓜 球";
                break;
            case "mango":
                _avatarName.text = "芒 果 球";
                break;
            case "lemon":
                _avatarName.text = "柠 檬 球";
                break;
        }

        // Unlock and selection happen only after the spawn; _newAvatarName keeps the prefab name.
        GameStateSingleton.Instance.UnlockAvatar(avatar);
        GameStateSingleton.Instance.SetCurrentAvatar(avatar);
        _newAvatarName = avatar;
    }

    private string RandomAvatar()
    {
        // Integer Range(0, 20) yields 0 to 19, giving the five groups below odds of 8/20, 6/20,
        // 4/20, 1/20 and 1/20.
        int rn = UnityEngine.Random.Range(0, 20);
        if (rn >= 0 && rn <= 7)
        {

            // The scan only confirms that one of the listed names exists in the data; the prefab
            // returned comes from a fixed index chosen by x, not from entry i. If none is found,
            // control falls through to the later if blocks, whose ranges no longer match rn.
            for (int i = 0; i < _data.Avatars.Count; i++)
            {
                if (_data.Avatars[i].AvatarName == "ladybug" || _data.Avatars[i].AvatarName == "pig" || _data.Avatars[i].AvatarName == "bear" ||
                    _data.Avatars[i].AvatarName == "owl" || _data.Avatars[i].AvatarName == "chocolate")
                {

                    // Five equal choices, each 8/20 × 1/5 = 8% overall; index 22 needs the list to
                    // hold at least 23 entries.
                    int x = UnityEngine.Random.Range(0, 5);

                    if (x == 0)
                    {
                        return _data.Avatars[3].AvatarPrefab;
                    }
                    else if (x == 1)
                    {
                        return _data.Avatars[6].AvatarPrefab;
                    }
                    else if (x == 2)
                    {
                        return _data.Avatars[1].AvatarPrefab;
                    }
                    else if (x == 3)
                    {
                        return _data.Avatars[5].AvatarPrefab;
                    }
                    else if (x == 4)
                    {
                        return _data.Avatars[22].AvatarPrefab;
                    }
                }
            }
        }
        if (rn >= 8 && rn <= 13)
        {
            for (int i = 0; i < _data.Avatars.Count; i++)
            {
                if (_data.Avatars[i].AvatarName == "lion" || _data.Avatars[i].AvatarName == "tiger"
                    || _data.Avatars[i].AvatarName == "monkey" || _data.Avatars[i].AvatarName == "panda")
                {
                    // Four equal choices at 6/20 × 1/4 = 7.5% each; index 35 needs at least 36
                    // entries.
                    int x = UnityEngine.Random.Range(0, 4);
                    if (x == 0)
                    {
                        return _data.Avatars[4].AvatarPrefab;
                    }
                    else if (x == 1)
                    {
                        return _data.Avatars[8].AvatarPrefab;
                    }
                    else if (x == 2)
                    {
                        return _data.Avatars[35].AvatarPrefab;
                    }
                    else if (x == 3)
                    {
                        return _data.Avatars[34].AvatarPrefab;
                    }
                }
            }
        }
        if (rn >= 14 && rn <= 17)
        {
            for (int i = 0; i < _data.Avatars.Count; i++)
            {
                if (_data.Avatars[i].AvatarName == "malina" || _data.Avatars[i].AvatarName == "seal"
                    || _data.Avatars[i].AvatarName == "fox")
                {
                    // Three equal choices at 4/20 × 1/3, about 6.7% each.
                    int x = UnityEngine.Random.Range(0, 3);
                    if (x == 0)
                    {
                        return _data.Avatars[20].AvatarPrefab;
                    }
                    else if (x == 1)
                    {
                        return _data.Avatars[7].AvatarPrefab;
                    }
                    else if (x == 2)
                    {
                        return _data.Avatars[2].AvatarPrefab;
                    }

                }
            }
        }
        if (rn == 18)
        {
            for (int i = 0; i < _data.Avatars.Count; i++)
            {
                if (_data.Avatars[i].AvatarName == "jagoda" || _data.Avatars[i].AvatarName == "unicorn")
                {
                    // Two equal choices at 1/20 × 1/2 = 2.5% each.
                    int x = UnityEngine.Random.Range(0, 2);
                    if (x == 0)
                    {
                        return _data.Avatars[21].AvatarPrefab;
                    }
                    else if (x == 1)
                    {
                        return _data.Avatars[33].AvatarPrefab;
                    }
                }
            }
        }
        if (rn == 19)
        {
            for (int i = 0; i < _data.Avatars.Count; i++)
            {

                if (_data.Avatars[i].AvatarName == "sun" || _data.Avatars[i].AvatarName == "apple"
                    || _data.Avatars[i].AvatarName == "rock" || _data.Avatars[i].AvatarName == "bomb" || _data.Avatars[i].AvatarName == "disco")
                {
                    // Five equal choices at 1/20 × 1/5 = 1% each.
                    int x = UnityEngine.Random.Range(0, 5);
                    if (x == 0)
                    {
                        return _data.Avatars[17].AvatarPrefab;
                    }
                    else if (x == 1)
                    {
                        return _data.Avatars[26].AvatarPrefab;
                    }
                    else if (x == 2)
                    {
                        return _data.Avatars[16].AvatarPrefab;
                    }
                    else if (x == 3)
                    {
                        return _data.Avatars[23].AvatarPrefab;
                    }
                    else if (x == 4)
                    {
                        return _data.Avatars[25].AvatarPrefab;
                    }
                }
            }
        }


           // Reached only when none of the chosen group's names is present in the data.
           return string.Empty;
    }
}
