using Assets.Plugins.JSDataSDK;
using UnityEngine;

/// <summary>
/// Ad state for the continue and end offers; nothing in the game raises the two events.
/// </summary>
public class AdScript : MonoBehaviour
{
    public delegate void AdHandler();
    public static AdHandler OnWatchAdToContinue = () => { };
    public static AdHandler OnWatchAdToEnd = () => { };

    public static AdScript inst;
    /// <summary>An interstitial may be shown; ResultScript sets it, showing one clears it.</summary>
    public static bool ifLoad;

    void Awake()
    {
        inst = this;
    }

    public bool VideoAdReadey()
    {
        return msyandroidCallback.videoAdv;
    }

    public bool InterstitialAdReadey()
    {
        return ifLoad;
    }

    public void ShowInterstitialAd()
    {
        ifLoad = false;
        JSData.inst.onSetupSpotAd();
    }
}
