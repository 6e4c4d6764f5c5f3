/*
 * Drives a free-gift banner that slides in between games and counts down to when the gift can be
 * claimed. Awake seeds the countdown from EndGameScript.GiftTimer, hooks three static events and
 * starts a once-per-second loop. That loop swaps the panel between a running H:MM:SS timer and a
 * blinking claim prompt whose button is clickable only at zero. TimeChecker, fed by
 * EndGameScript.OnCheckDiff, overwrites the countdown and connection flag and can show the banner
 * once on demand, while CheckToShow, fed by MagnetoScript.OnPreStart, shows it on every
 * _showEachGame-th start. A click hides the banner and raises OnBannerClicked.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class FreeGiftBannerScript : MonoBehaviour
{
    public delegate void GiftBannerHandler();
    /// <summary>
    /// Static so listeners subscribe without a reference to the banner; the empty lambda default
    /// lets it be invoked with no null check.
    /// </summary>
    public static GiftBannerHandler OnBannerClicked = () => { };

    /// <summary>
    /// Static, so the game count survives this component being destroyed and recreated; it always
    /// holds a value from 0 to _showEachGame - 1.
    /// </summary>
    private static int _currentCounter = 0;
    [SerializeField] private Text _timer;
    [SerializeField] private Text _greeGiftText;
    [SerializeField] private Text _getNowText;
    [SerializeField] private Button _button;
    [SerializeField] private Animator _animator;
    [SerializeField] private Animator _mainPanelAnimator;
    /// <summary>
    /// Banner shows on every Nth pre-start; it must be non-zero, or the modulo in CheckToShow and
    /// TimeChecker throws.
    /// </summary>
    [SerializeField]
    private int _showEachGame = 5;

    /// <summary>
    /// Seconds left until the gift is claimable; kept at zero or above.
    /// </summary>
    private int _counter;
    private bool _isHidden = true;
    /// <summary>
    /// Cleared when a time check fails, which blocks both automatic and on-demand showing.
    /// </summary>
    private bool _hasConnection = true;
    /// <summary>
    /// Set in Awake when a previous check time is saved and no game has been counted yet, so the
    /// first successful TimeChecker call shows the banner once.
    /// </summary>
    private bool _showOnDemand = false;
    private IEnumerator _blinkCoroutine;

    private void Awake()
    {
        _counter = EndGameScript.GiftTimer;
        // These are static events, so OnDestroy must remove each handler or a destroyed banner
        // would keep receiving calls.
        MagnetoScript.OnPreStart += CheckToShow;
        EndGameScript.OnCheckDiff += TimeChecker;
        CoinsPanelScript.OnBannerGiftReturn += ShowMainPanel;

        if (PlayerPrefs.HasKey(EndGameScript.LASTCHECKKEY) && _currentCounter == 0)
        {
            _showOnDemand = true;
        }
        StartCoroutine(TimeCheckCoroutine());
    }

    private void OnDestroy()
    {
        MagnetoScript.OnPreStart -= CheckToShow;
        EndGameScript.OnCheckDiff -= TimeChecker;
        CoinsPanelScript.OnBannerGiftReturn -= ShowMainPanel;
    }

    private void ShowMainPanel()
    {
        _mainPanelAnimator.SetTrigger("show");
    }

    private void CheckToShow(MagnetoScript magneto)
    {
        // Pre-increments then wraps: with _showEachGame 5 and a counter of 4, it becomes 5 % 5 = 0
        // and the banner shows; counts 1 to 4 leave it hidden.
        _currentCounter = ++_currentCounter % _showEachGame;
        if (_isHidden && _currentCounter == 0 && _hasConnection)
        {
            _animator.SetTrigger("show");
            _isHidden = false;
        }
    }

    public void Show()
    {
        if (_isHidden)
        {
            _isHidden = false;
            _animator.SetTrigger("show");
        }
    }

    public void Hide()
    {
        // Fires the same "show" trigger as Show; only the _isHidden guard tells the two calls
        // apart.
        if (!_isHidden)
        {
            _isHidden = true;
            _animator.SetTrigger("show");
        }
    }

    public void BannerClicked()
    {
        // Ignores clicks while hidden, so OnBannerClicked is raised at most once per showing.
        if (_isHidden)
        {
            return;
        }
        // Disables the button first so repeated taps during the hide animation do nothing.
        _button.interactable = false;
        _isHidden = true;
        _animator.SetTrigger("show");
        OnBannerClicked();
    }

    private IEnumerator TimeCheckCoroutine()
    {
        while (true)
        {
            // Timer mode: the label is refreshed every tick, and on the first tick after claim
            // mode (prompt still visible) the texts swap back, the button locks and the blink
            // stops.
            if (_counter > 0)
            {
                TimeSpan counterToTimer = TimeSpan.FromSeconds(_counter);
                // Built from TimeSpan parts: 3725 seconds gives 1:02:05. Hours is the hour within
                // a day, so 90000 seconds (25 h) shows 1:00:00.
                _timer.text = String.Format("{0:0}:{1:00}:{2:00}", counterToTimer.Hours, counterToTimer.Minutes, counterToTimer.Seconds);

                if (_getNowText.enabled)
                {
                    _timer.enabled = true;
                    _greeGiftText.enabled = true;
                    _getNowText.enabled = false;

                    _button.interactable = false;

                    if (_blinkCoroutine != null)
                    {
                        StopCoroutine(_blinkCoroutine);
                    }
                }
            }
            else if (_timer.enabled)
            {
                // Claim mode is entered once, when the countdown hits zero while the timer text is
                // still on; later ticks at zero skip this branch because the timer text is already
                // off.
                _timer.enabled = false;
                _greeGiftText.enabled = false;
                _getNowText.enabled = true;

                _button.interactable = true;

                // Stops any previous blink before starting a new one so two loops never toggle the
                // same text.
                if (_blinkCoroutine != null)
                {
                    StopCoroutine(_blinkCoroutine);
                }
                _blinkCoroutine = BlinkCoroutine();
                StartCoroutine(_blinkCoroutine);
            }

            // The decrement comes after the wait, so a freshly set _counter is displayed unchanged
            // for one second first.
            yield return new WaitForSeconds(1);

            // Math.Max holds the count at zero instead of going negative while idling in claim
            // mode.
            _counter = Math.Max(_counter - 1, 0);
        }
    }

    private void TimeChecker(bool succeed, int remaining)
    {
        // The checked remaining time replaces whatever the coroutine has counted down so far;
        // negative values are treated as zero, i.e. claimable.
        _counter = remaining;
        _counter = Math.Max(_counter, 0);
        _hasConnection = succeed;

        if (_showOnDemand && _isHidden && _hasConnection)
        {
            // Fills the label immediately so the banner does not appear with stale text before the
            // next coroutine tick.
            TimeSpan counterToTimer = TimeSpan.FromSeconds(_counter);
            _timer.text = String.Format("{0:0}:{1:00}:{2:00}", counterToTimer.Hours, counterToTimer.Minutes, counterToTimer.Seconds);

            _animator.SetTrigger("show");
            _isHidden = false;
            // Counts this on-demand showing as a game so the periodic schedule in CheckToShow
            // continues from it.
            _currentCounter = ++_currentCounter % _showEachGame;
            _showOnDemand = false;

            // If already claimable, switches to claim mode right away with the same steps as the
            // coroutine's zero branch.
            if (_counter == 0)
            {
                _timer.enabled = false;
                _greeGiftText.enabled = false;
                _getNowText.enabled = true;

                _button.interactable = true;

                if (_blinkCoroutine != null)
                {
                    StopCoroutine(_blinkCoroutine);
                }
                _blinkCoroutine = BlinkCoroutine();
                StartCoroutine(_blinkCoroutine);
            }
        }
    }

    private IEnumerator BlinkCoroutine()
    {
        while (true)
        {
            // Toggles the prompt every 0.2 s, a full on/off cycle every 0.4 s, until stopped.
            _getNowText.enabled = !_getNowText.enabled;
            yield return new WaitForSeconds(0.2f);
        }
    }
}
