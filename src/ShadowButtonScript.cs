/*
 * Cycles a shadow quality level of 0, 1 or 2, kept in PlayerPrefs under "shadows", through a
 * button. Start and Trigger each show the matching sprite and then pass the level to listeners
 * through the static OnShadowSettingChanged delegate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.iOS;


public class ShadowButtonScript : MonoBehaviour
{
    [SerializeField] private Image _image;
    [SerializeField] private Sprite _high;
    [SerializeField] private Sprite _med;
    [SerializeField] private Sprite _low;

    [SerializeField]
    private DeviceGeneration[] _iOS_defaultShadowsOff;

    [SerializeField]
    private DeviceGeneration[] _iOS_defaultShadowsFake;

    public static readonly string SHADOW_SETTINGS = "shadows";

    public delegate void ShadowHandler (int setting);
    /// <summary>
    /// Starts as an empty lambda, so while handlers are only added or removed, invoking it with no
    /// subscribers never hits a null delegate.
    /// </summary>
    public static ShadowHandler OnShadowSettingChanged = (s) => {};

    private void Start ()
    {
		int _setting = GetShadowSetting();

		// Any other stored value leaves the sprite unchanged, but listeners still receive that
		// value.
		switch (_setting)
		{
			case 0:
				_image.sprite = _low;
				break;
			case 1:
				_image.sprite = _med;
				break;
			case 2:
				_image.sprite = _high;
				break;
			default:
				break;
		}

        OnShadowSettingChanged(_setting);
    }

    public void Trigger()
    {
        SFXControllerScript.Instance.Play("play");

        // Wraps from high back to low: 2 becomes (2+1)%3 = 0.
        int _newSetting = (GetShadowSetting() + 1)% 3;
        SetShadowSetting(_newSetting);

        switch (_newSetting)
		{
			case 0:
				_image.sprite = _low;
				break;
			case 1:
				_image.sprite = _med;
				break;
			case 2:
				_image.sprite = _high;
				break;
			default:
				break;
		}

        OnShadowSettingChanged(_newSetting);
	}

    public int GetShadowSetting ()
    {
        // With no saved key the level is 1, so the first Trigger moves to 2.
        if (!PlayerPrefs.HasKey(SHADOW_SETTINGS))
            return 1; // Default;

        return PlayerPrefs.GetInt(SHADOW_SETTINGS);
    }

    public void SetShadowSetting (int setting)
    {
        PlayerPrefs.SetInt(SHADOW_SETTINGS, setting);
    }
}
