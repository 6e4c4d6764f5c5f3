/*
 * Applies a shadow quality setting sent by ShadowButtonScript, switching between real light
 * shadows and tagged fake shadow objects. The handler is attached in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;

public class ShadowTurningScript : MonoBehaviour
{
    [SerializeField]
    private Light _light;
    [SerializeField]
    private GameObject _playerFakeShadow;
    GameObject[] _fakeShadows;
    GameObject[] _coinShadows;

    void Awake()
    {
        ShadowButtonScript.OnShadowSettingChanged += new ShadowButtonScript.ShadowHandler(EnableShadows);
        // Tagged objects are collected only once, here, so shadow objects that spawn later or are
        // inactive at this point are never switched.
        _fakeShadows    = GameObject.FindGameObjectsWithTag("fakeShadow");
        _coinShadows     = GameObject.FindGameObjectsWithTag("coinShadow");
    }

    void OnDestroy()
    {
        ShadowButtonScript.OnShadowSettingChanged -= new ShadowButtonScript.ShadowHandler(EnableShadows);
    }

    private void EnableShadows(int setting)
    {
        switch (setting)
        {
            //ALLON
            case 2:
                // Setting 2 uses hard real-time shadows from the light, so the fake and player
                // shadows are hidden while coin shadows stay visible.
                _light.shadows = LightShadows.Hard;
                foreach (GameObject _shadow in _fakeShadows)
                {
                    _shadow.SetActive(false);
                }
                foreach (GameObject _shadow in _coinShadows)
                {
                    _shadow.SetActive(true);
                }
                _playerFakeShadow.SetActive(false);
                break;

            //MIX
            case 1:
                // Setting 1 turns real shadows off and shows every fake, coin and player shadow
                // object in their place.
                _light.shadows = LightShadows.None;
                foreach (GameObject _shadow in _fakeShadows)
                {
                    _shadow.SetActive(true);
                }
                foreach (GameObject _shadow in _coinShadows)
                {
                    _shadow.SetActive(true);
                }
                _playerFakeShadow.SetActive(true);
                break;

            //Fake only
            case 0:
                // Setting 0 hides real shadows and every fake, coin and player shadow object. Any
                // other value changes nothing.
                _light.shadows = LightShadows.None;
                foreach (GameObject _shadow in _fakeShadows)
                {
                    _shadow.SetActive(false);
                }
                foreach (GameObject _shadow in _coinShadows)
                {
                    _shadow.SetActive(false);
                }
                _playerFakeShadow.SetActive(false);
                break;
        }
    }

}
