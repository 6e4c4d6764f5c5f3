/*
 * Mutes or restores the music and sound effect sources when SoundButtonScript raises its toggle
 * events. The scene volumes at Awake are saved as the "on" levels, so a volume changed at runtime
 * is replaced at the next toggle.
 */
using UnityEngine;

public class SoundTurningScript : MonoBehaviour
{
    [SerializeField]
    private AudioSource _audioMainTitle;
    [SerializeField]
    private AudioSource _audioSFX;
    [SerializeField]
    private AudioSource _audioSFX2;

    private float _cachedOnAudioMainTitle;
    private float _cachedOnAudioSFX;

    void Awake()
    {
        _cachedOnAudioMainTitle = _audioMainTitle.volume;
        _cachedOnAudioSFX = _audioSFX.volume;

        SoundButtonScript.OnSoundSettingChangedMainTitle    += new SoundButtonScript.SoundHandler(EnableMainTitle);
        SoundButtonScript.OnSoundSettingChangedMainSFX += new SoundButtonScript.SoundHandler(EnableSFX);
    }

    void OnDestroy()
    {
        SoundButtonScript.OnSoundSettingChangedMainTitle   -= new SoundButtonScript.SoundHandler(EnableMainTitle);
        SoundButtonScript.OnSoundSettingChangedMainSFX -= new SoundButtonScript.SoundHandler(EnableSFX);
    }

    private void EnableMainTitle(bool isOn)
    {
        if (isOn)
            _audioMainTitle.volume = _cachedOnAudioMainTitle;
        else
            _audioMainTitle.volume = 0;
    }
    private void EnableSFX(bool isOn)
    {
        if (isOn)
        {
            _audioSFX.volume = _cachedOnAudioSFX;
            // The second effects source uses the first one's saved volume. For example, if the
            // first starts at 0.6, turning effects on sets both to 0.6.
            _audioSFX2.volume = _cachedOnAudioSFX;
        }
        else
        {
            _audioSFX.volume = 0;
            _audioSFX2.volume = 0;
        }
    }

}
