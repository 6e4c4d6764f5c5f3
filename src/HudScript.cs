/*
 * Shows the in-run score, best score and coin count, and reports scores and achievements through
 * GCControler. Awake subscribes to popup, continue, ad, coin and MagnetoScript events, publishes
 * itself in the static hud field, then deactivates the object until a run pre-starts. Each glued
 * obstacle refreshes the current score and checks score achievements; game over promotes a higher
 * score to best, raises NewHighScore and reports it; coin pickups refresh the coin text and check
 * coin achievements. Two per-run flags, reset at pre-start and set when a shield or magnet is
 * used, gate the no-shield and no-magnet achievements.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class HudScript : MonoBehaviour
{
    public delegate void OnHighScore();
    public static OnHighScore NewHighScore = () => { };

    [SerializeField]
    private Text _bestScore;
    [SerializeField]
    private Text _currentScore;
    [SerializeField]
    private Text _screenshotScore;
    [SerializeField]
    private Text _coins;
    
    public static HudScript hud;
    private Animator _animator;
    /// <summary>
    /// True once the matching power-up was used this run, which disqualifies its achievement until
    /// the next pre-start.
    /// </summary>
    private bool _cancleShieldAchivement;
    private bool _cancleMagnetAchivement;

    private void Awake()
    {
        _animator = GetComponent<Animator>();

        PopupScript.OnHidePopupPrice += HideScores;
        SmallContinueScript.OnGameContinueSkipped += TriggerAnimation;
        SmallContinueScript.OnPayCoinsToContinue += Show;
        AdScript.OnWatchAdToContinue += Show;
        CoinScript.OnCoin += SetCoinValue;
        MagnetoScript.OnPreStart += PreStart;
        MagnetoScript.OnObstacleGlued += UpdateScore;
        MagnetoScript.OnGameOver += CheckScore;
        MagnetoScript.OnUseShield += CancelNoShieldAchivement;
        MagnetoScript.OnUseMagnet += CancelNoMagnetAchivement;

        // Deactivated after subscribing: the handlers stay registered while inactive, and PreStart
        // reactivates the object.
        gameObject.SetActive(false);

        // Static reference to the most recently awakened HUD.
        hud = this;
    }

    private void OnDestroy()
    {
        PopupScript.OnHidePopupPrice -= HideScores;
        SmallContinueScript.OnGameContinueSkipped -= TriggerAnimation;
        SmallContinueScript.OnPayCoinsToContinue -= Show;
        AdScript.OnWatchAdToContinue -= Show;
        CoinScript.OnCoin -= SetCoinValue;
        MagnetoScript.OnPreStart -= PreStart;
        MagnetoScript.OnObstacleGlued -= UpdateScore;
        MagnetoScript.OnGameOver -= CheckScore;
        MagnetoScript.OnUseShield -= CancelNoShieldAchivement;
        MagnetoScript.OnUseMagnet -= CancelNoMagnetAchivement;
    }

    private void PreStart(MagnetoScript magneto)
    {
        gameObject.SetActive(true);
        _cancleShieldAchivement = false;
        _cancleMagnetAchivement = false;
        Debug.Log(GameStateSingleton.Instance.TotalCoins + "金币数量");
        SetCoins(GameStateSingleton.Instance.TotalCoins);
        SetCurrentScore(0);

        _bestScore.enabled = true;
        _currentScore.enabled = true;
        _coins.enabled = true;
    }

    private void HideScores()
    {
        _bestScore.enabled = false;
        _currentScore.enabled = false;
        _coins.enabled = false;
    }

    private void UpdateScore(MagnetoScript magneto, AObstacleScript obstacle, float timer)
    {
        SetCurrentScore(GameStateSingleton.Instance.CurrentScore);
        CheckScoreAchivement();
    }

    private void CheckScore(MagnetoScript magneto)
    {
        // Strictly greater, so tying the best score raises no NewHighScore.
        if (GameStateSingleton.Instance.CurrentScore > GameStateSingleton.Instance.BestScore)
        {
            GameStateSingleton.Instance.BestScore = GameStateSingleton.Instance.CurrentScore;
            NewHighScore();
        }
        // Runs on every game over, so the best score is displayed and reported even when
        // unchanged.
        SetBestScore(GameStateSingleton.Instance.BestScore);
        // This is System.GC, not GCControler.
        GC.Collect();
    }

    private void SetCoinValue()
    {
        SetCoins(GameStateSingleton.Instance.TotalCoins);
        CheckCoinsAchivement();
    }

    public void SetCoins(int coins)
    {
        _coins.text = string.Format("{0}", coins);
    }

    public void SetBestScore(int bestScore)
    {
        _bestScore.text = string.Format("最好成绩 {0}",bestScore);
        // Every best-score display update also submits the score through GCControler.
        GCControler.GCReportScore(bestScore);
    }

    public void SetCurrentScore(int currentScore)
    {
        _currentScore.text = string.Format("{0}",currentScore);
        _screenshotScore.text = _currentScore.text;
        // Collects at scores 0, 10, 20 and so on, including the reset to 0 in PreStart.
        if (currentScore % 10 == 0)
        {
            GC.Collect();
        }
    }

    public void TriggerAnimation()
    {
        _animator.SetTrigger("show");
    }

    public void Show()
    {
        // Refreshes coins and checks coin achievements before playing "appear"; bound to both the
        // paid and the ad continue events.
        SetCoinValue();
        _animator.SetTrigger("appear");
    }
    private void CancelNoShieldAchivement(MagnetoScript magneto)
    {
        _cancleShieldAchivement = true;
    }

    private void CancelNoMagnetAchivement(MagnetoScript magneto)
    {
        _cancleMagnetAchivement = true;
    }

    /// <summary>
    /// Runs on every glued obstacle, so achievements are re-reported at 100 each time their
    /// condition holds, not only when first reached.
    /// </summary>
    private void CheckScoreAchivement()
    {
        if (GameStateSingleton.Instance.CurrentScore >= 10 && !_cancleShieldAchivement)
        {
            GCControler.GCReportAchivement(GCControler.Achivements.NoShield, 100);
        }

        if (GameStateSingleton.Instance.CurrentScore >= 10 && !_cancleMagnetAchivement)
        {
            GCControler.GCReportAchivement(GCControler.Achivements.NoMagnet, 100);
        }

        // Tiers are exclusive ranges: 12 reports only LightWeight, 22 only SolidWorker, and scores
        // 25 to 99 report no tier.
        if (GameStateSingleton.Instance.CurrentScore >= 10 && GameStateSingleton.Instance.CurrentScore < 15)
        {
            GCControler.GCReportAchivement(GCControler.Achivements.LightWeight, 100);
        }
        else if (GameStateSingleton.Instance.CurrentScore >= 15 && GameStateSingleton.Instance.CurrentScore < 20)
        {
            GCControler.GCReportAchivement(GCControler.Achivements.HeavyWeight, 100);
        }
        else if (GameStateSingleton.Instance.CurrentScore >= 20 && GameStateSingleton.Instance.CurrentScore < 25)
        {
            GCControler.GCReportAchivement(GCControler.Achivements.SolidWorker, 100);
        }
        else if (GameStateSingleton.Instance.CurrentScore >= 100)
        {
            GCControler.GCReportAchivement(GCControler.Achivements.Tytan, 100);
        }
    }

    /// <summary>
    /// Same pattern for total coins: 120 reports GoldMiner only, and below 50 nothing is reported.
    /// </summary>
    private void CheckCoinsAchivement()
    {
        if (GameStateSingleton.Instance.TotalCoins >= 50 && GameStateSingleton.Instance.TotalCoins < 100)
        {
            GCControler.GCReportAchivement(GCControler.Achivements.PouchOfGold, 100);
        }
        else if (GameStateSingleton.Instance.TotalCoins >= 100 && GameStateSingleton.Instance.TotalCoins < 200)
        {
            GCControler.GCReportAchivement(GCControler.Achivements.GoldMiner, 100);
        }
        else if (GameStateSingleton.Instance.TotalCoins >= 200)
        {
            GCControler.GCReportAchivement(GCControler.Achivements.RichAsKing, 100);
        }
    }
}
