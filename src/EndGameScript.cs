/*
 * Handles what follows a game over. It records the run, prices a continue, and picks an ad
 * continue, a paid continue, an interstitial ad or no continue. It also runs a free-gift timer of
 * twelve hours against a remote time server. When no continue follows, CheckGift restores the
 * continue flag, reports the skip and triggers the HUD animation half a second later.
 * GetServerTime reports either through the private OnTimeReceived, which goes to TimeChecker, or
 * directly through OnCheckDiff. The last gift time is stored in PlayerPrefs as seconds since 1970
 * under LASTCHECKKEY.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndGameScript : MonoBehaviour
{
    /// <summary>
    /// Static reference to the instance that last ran Awake.
    /// </summary>
    public static EndGameScript egs;

    [SerializeField]
    private HudScript _hud = null;
    [SerializeField]
    private ContinueUIScript _continue = null;
    [SerializeField]
    private SmallContinueScript _smallContinue = null;
    [SerializeField]
    private SmallAdContinueScript _smallAdContinue = null;

    [SerializeField]
    private PopupScript _prize = null;
    [SerializeField]
    private PopupScript _gift = null;
    [SerializeField]
    public PopupScript _coins = null;
    [SerializeField]
    private CoinsPanelScript _giftCoins = null;

    [SerializeField]
    private Text _coinsNum;
    [SerializeField]
    private GameObject _overSetp;
    /// <summary>
    /// TotalCoins at game over; getCoins subtracts the run's starting coins from it.
    /// </summary>
    public int endCoins;
    //排名的数据
    [SerializeField]
    private Text _rank;
    [SerializeField]
    private Text _parcent;

    public static readonly string LASTCHECKKEY = "LAST_CHECK_KEY";
    /// <summary>
    /// 43200 seconds between gifts.
    /// </summary>
    public static readonly int GiftTimer = 12 * 60 * 60;

    public delegate void EndGameHandler(bool succeed, int remaining);
    /// <summary>
    /// Empty default handlers let the events be invoked without subscribers.
    /// </summary>
    public static EndGameHandler OnCheckDiff = delegate (bool a, int b)
    {

    };

    public delegate void NoAdAndCoinsHandler();
    public static NoAdAndCoinsHandler OnNoAdAndCoins = delegate
    {
        
    };

    /// <summary>
    /// GetServerTime passes the success flag, the time and the gift flag through this to
    /// TimeChecker.
    /// </summary>
    private delegate void TimeHandler(bool succeed, DateTime date,bool gift);
    private TimeHandler OnTimeReceived = delegate (bool a, DateTime b, bool d)
    {

    };

    [SerializeField]
    private string _url = "http://timeserver.example/timer.php?action=getservertime";

    [SerializeField]
    private int _basePrice = 10;
    [SerializeField]
    private float _priceMultiplier = 0.6f;
    [SerializeField]
    private float _pricePower = 1.1f;

    private IEnumerator _serverTimeCoroutine;

    public static int getCoins = 0;

    #region MonoBehaviour

    private void Awake()
    {
        egs = this;
        SmallContinueScript.OnGameNoContinue += CheckGift;
        MagnetoScript.OnGameOver += EndGame;
        CoinsPanelScript.OnCoinsReceived += SetTimer;
        OnTimeReceived += TimeChecker;
    }

    private void OnDestroy()
    {
        SmallContinueScript.OnGameNoContinue -= CheckGift;
        MagnetoScript.OnGameOver -= EndGame;
        CoinsPanelScript.OnCoinsReceived -= SetTimer;
        OnTimeReceived -= TimeChecker;
    }

    private void Start()
    {
        // At start-up, only the seconds remaining are sent through OnCheckDiff; nothing is stored.
        InvokeTimer();
    }
    #endregion

    public void CheckGift()
    {
        SmallContinueScript._canShowContinue = true;
        SmallContinueScript.OnGameContinueSkipped();
        StartCoroutine(TriggerHUDAnimation());
    }

    private void SetTimer()
    {
        if (_serverTimeCoroutine != null)
        {
            StopCoroutine(_serverTimeCoroutine);
        }
        // After a gift payout, fetches server time with gift false, so TimeChecker stores it as
        // the last-gift time.
        _serverTimeCoroutine = GetServerTime(false);
        StartCoroutine(_serverTimeCoroutine);
    }

    private void InvokeTimer()
    {
        if (_serverTimeCoroutine != null)
        {
            StopCoroutine(_serverTimeCoroutine);
        }
        _serverTimeCoroutine = GetServerTime(false, false);
        StartCoroutine(_serverTimeCoroutine);
    }

    public void EndGame(MagnetoScript magneto)
    {
        Debug.Log(CharacterMagnetoReplace.instance.CurrentAvatarName);
        Task.task.taskCollection(CharacterMagnetoReplace.instance.CurrentAvatarName);
        Task.task.Init();
        AbsBehaviour<SaveAchieventData>.Instance.statistcsDeath(0);
        Task.task.CurrentCollect = 0;
        endCoins = GameStateSingleton.Instance.TotalCoins;
        Debug.Log("endCoins="+endCoins);
        getCoins = endCoins - MagnetoScript.startCoins;
        Debug.Log("getCoins=" + getCoins);
        _hud.TriggerAnimation();
        // Price grows with the score. With the defaults and a score of 10: 10^1.1 is about 12.59,
        // times 0.6 times 2 is about 15.1, floored to 15, giving a price of 25.
        int price = _basePrice + Mathf.FloorToInt(_priceMultiplier * Mathf.Pow(GameStateSingleton.Instance.CurrentScore, _pricePower) * 2);

        // Continue offers need nowScore of at least 5, and nowScore resets to 0 afterwards. A
        // ready video ad comes first, then a paid continue if coins suffice, then an interstitial,
        // else no continue. Below 5, only an interstitial or no continue.
        if (MagnetTableScript.nowScore>=5)
        {
            Debug.Log("contione1111");
            if (!AdScript.inst.VideoAdReadey())
            {
                if(HasCoins(price))
                {
                    _smallContinue.gameObject.SetActive(true);
                    _smallContinue.Show(price);
                }
                else if(AdScript.inst.InterstitialAdReadey())
                {
                    AdScript.inst.ShowInterstitialAd();
                }
                else
                {
                    SmallContinueScript.OnGameNoContinue();
                }
            }
            else
            {
                _smallAdContinue.gameObject.SetActive(true);
                _smallAdContinue.Show();
            }
            MagnetTableScript.nowScore = 0;
        }
        else
        {
            if (AdScript.inst.InterstitialAdReadey()) {
                AdScript.inst.ShowInterstitialAd();
            } else {
                SmallContinueScript.OnGameNoContinue();
            }
        }
    }
    /// <summary>
    /// Shows the coins earned in the last EndGame on the coins popup.
    /// </summary>
    public void CoinShow()
    {
        _coinsNum.GetComponent<Text>().text = getCoins.ToString();
        _coins.gameObject.SetActive(true);
        _coins.Show();
    }

    private IEnumerator TriggerHUDAnimation()
    {
        yield return new WaitForSeconds(0.5f);
        _hud.TriggerAnimation();
    }

    protected bool HasCoins(int coinsToPay)
    {
        return (GameStateSingleton.Instance.TotalCoins >= coinsToPay);
    }

    /// <summary>
    /// Waits up to about one second of summed smoothDeltaTime. With the event, an error or timeout
    /// reports failure with local DateTime.Now. Success parses the body as seconds since 1970, and
    /// a failed parse gives 0.
    /// </summary>
    private IEnumerator GetServerTime(bool gift, bool sendTimeReceivedEvent = true)
    {
        WWW wwwRequest = new WWW(_url);
        float timer = 0f;
        while (!wwwRequest.isDone && timer < 1f)
        {
            yield return null;
            timer += Time.smoothDeltaTime;
        }

        if (sendTimeReceivedEvent)
        {
            if (wwwRequest.isDone)
            {
                if (!string.IsNullOrEmpty(wwwRequest.error))
                {
                    OnTimeReceived(false, DateTime.Now, gift);
                }
                else
                {
                    double timestamp;
                    double.TryParse(wwwRequest.text, out timestamp);
                    OnTimeReceived(true, TimestampToDateTime(timestamp),gift);
                }
            }
            else
            {
                wwwRequest.Dispose();
                OnTimeReceived(false, DateTime.Now, gift);
            }
        }
        else
        {
            // The start-up check tells the banner how many seconds are left until the next gift.
            double timestamp = 0;
            bool succeed = wwwRequest.isDone && string.IsNullOrEmpty(wwwRequest.error);
            if (succeed)
            {
                double.TryParse(wwwRequest.text, out timestamp);
            }
            DateTime date = succeed ? TimestampToDateTime(timestamp) : DateTime.Now;
            // If the last check was 10 hours ago, this sends 43200 - 36000 = 7200. It goes
            // negative once more than 12 hours have passed.
            OnCheckDiff(succeed, GiftTimer - (int)(date - LastCheckDate()).TotalSeconds);
        }
        wwwRequest.Dispose();
    }

    /// <summary>
    /// Only a successful fetch stores the time and resets listeners to the full 43200. A failed
    /// fetch changes nothing.
    /// </summary>
    private void SetLastCheck(bool succeed, DateTime date)
    {
        if (succeed)
        {
            PlayerPrefs.SetString(LASTCHECKKEY, (DateTimeToTimestamp(date).ToString()));
            OnCheckDiff(true, GiftTimer);
        }
    }

    /// <summary>
    /// The gift popup needs a successful fetch and at least GiftTimer seconds since the last gift.
    /// Otherwise this does the same as CheckGift.
    /// </summary>
    private void CheckIfCanShowGiftPopup(bool succeed, DateTime date)
    {
        DateTime lastDate = LastCheckDate();

        if (succeed && ((date - lastDate).TotalSeconds >= GiftTimer))
        {
            _gift.gameObject.SetActive(true);
            _gift.Show();
        }
        else
        {
            SmallContinueScript._canShowContinue = true;
            SmallContinueScript.OnGameContinueSkipped();
            StartCoroutine(TriggerHUDAnimation());
        }
    }

    private DateTime LastCheckDate()
    {
        // With no stored key, the 1970 start makes any server time count as more than 12 hours
        // later.
        DateTime lastDate = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        if (PlayerPrefs.HasKey(LASTCHECKKEY))
        {
            double timestamp;
            double.TryParse(PlayerPrefs.GetString(LASTCHECKKEY), out timestamp);
            lastDate = TimestampToDateTime(timestamp);
        }
        return lastDate;
    }

    private void TimeChecker(bool succeed, DateTime date, bool gift)
    {
        if (gift)
        {
            CheckIfCanShowGiftPopup(succeed, date);
        }
        else
        {
            SetLastCheck(succeed, date);
        }
    }

    /// <summary>
    /// Adds the seconds to 1 Jan 1970. DateTimeToTimestamp reverses this.
    /// </summary>
    public static DateTime TimestampToDateTime(double timestamp)
    {
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        dt = dt.AddSeconds(timestamp);
        return dt;
    }

    public static double DateTimeToTimestamp(DateTime date)
    {
        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        var diff = date - dt;
        return diff.TotalSeconds;
    }

    //排名搜索
    private void SetRank()
    {
        // Shows the rank stored under a stored user id plus "highRank", or a fixed text when that
        // key is missing.
        Debug.Log("wuwangwuwang");
        _overSetp.SetActive(false);
        if (!PlayerPrefs.HasKey(PlayerPrefs.GetString("TencentUserID") + "highRank"))
        {
            _rank.GetComponent<Text>().text = "444";
        }
        else
        {
            _rank.GetComponent<Text>().text =
                PlayerPrefs.GetInt(PlayerPrefs.GetString("TencentUserID") + "highRank").ToString();
        }
    }

    /// <summary>
    /// Sets the rank text at once, then waits one second before finishing.
    /// </summary>
    public IEnumerator RankShow()
    {
        Debug.Log("RankShow");
        SetRank();
        yield return new WaitForSeconds(1f);
    }
}
