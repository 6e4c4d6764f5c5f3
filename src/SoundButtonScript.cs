/*
 * Persists two on/off sound settings, music and effects, in PlayerPrefs and shows them with an
 * on/off sprite. Start reads both and raises both static events so listeners match the stored
 * state. Each Trigger method flips its setting, saves it, updates the sprite and raises its own
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButtonScript : MonoBehaviour
{
    public static readonly string SOUND_SETTINGS = "sounds";
    public static readonly string SOUND_SETTINGS_SFX = "sounds_sfx";

    public delegate void SoundHandler(bool isOn);
    public static SoundHandler OnSoundSettingChangedMainTitle = (bool a) => { };
    public static SoundHandler OnSoundSettingChangedMainSFX = (bool a) => { };

    [SerializeField]
    private Image _image;
    [SerializeField]
    private Sprite _on;
    [SerializeField]
    private Sprite _off;

    void Start()
    {
        bool isMainTitleOn = GetSoundSetting();
        if (isMainTitleOn)
            _image.sprite = _on;
        else
            _image.sprite = _off;

        bool isSfxOn = GetSoundSFXSetting();
        if (isSfxOn)
            _image.sprite = _on;
        else
            _image.sprite = _off;

        // Raised on every Start, even when nothing changed, so listeners pick up the saved values.
        OnSoundSettingChangedMainTitle(isMainTitleOn);
        OnSoundSettingChangedMainSFX(isSfxOn);
    }

    public void TriggerMainTitle()
    {
        SFXControllerScript.Instance.Play("play");

        // Negates the stored value, so the first press on a fresh install turns music off.
        bool isOn = !GetSoundSetting();
        SetSoundSettingMainTitle(isOn);
        if (isOn)
            _image.sprite = _on;
        else
            _image.sprite = _off;

        OnSoundSettingChangedMainTitle(isOn);
    }

    public void TriggerSFX()
    {
        SFXControllerScript.Instance.Play("play");

        bool isOn = !GetSoundSFXSetting();
        SetSoundSettingSFX(isOn);
        if (isOn)
            _image.sprite = _on;
        else
            _image.sprite = _off;

        OnSoundSettingChangedMainSFX(isOn);
    }

    public static bool GetSoundSetting()
    {
        // A key that was never saved counts as on. Values are stored as 1 for on and 0 for off,
        // and any other stored value reads as off.
        if (!PlayerPrefs.HasKey(SOUND_SETTINGS))
            return true;

        return PlayerPrefs.GetInt(SOUND_SETTINGS) == 1 ? true : false;
    }

    public static void SetSoundSettingMainTitle(bool isOn)
    {
        if (isOn)
            PlayerPrefs.SetInt(SOUND_SETTINGS, 1);
        else
            PlayerPrefs.SetInt(SOUND_SETTINGS, 0);
    }

    public static bool GetSoundSFXSetting()
    {
        if (!PlayerPrefs.HasKey(SOUND_SETTINGS_SFX))
            return true;

        return PlayerPrefs.GetInt(SOUND_SETTINGS_SFX) == 1 ? true : false;
    }

    public static void SetSoundSettingSFX(bool isOn)
    {
        if (isOn)
            PlayerPrefs.SetInt(SOUND_SETTINGS_SFX, 1);
        else
            PlayerPrefs.SetInt(SOUND_SETTINGS_SFX, 0);
    }
}
