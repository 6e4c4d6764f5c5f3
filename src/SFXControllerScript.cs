using UnityEngine;

/// <summary>
/// Sound effects: needs an AudioSource and an AudioHighPassFilter on its object. Clips are loaded
/// from Resources by name.
/// </summary>
public class SFXControllerScript : AbsBehaviour<SFXControllerScript>
{
    public void Play(string clipName)
    {
        GetComponent<AudioSource>().PlayOneShot(Resources.Load<AudioClip>(clipName));
    }

    public void EnableHighPass()
    {
        GetComponent<AudioHighPassFilter>().enabled = true;
    }

    public void DisableHighPass()
    {
        GetComponent<AudioHighPassFilter>().enabled = false;
    }
}
