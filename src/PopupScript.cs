/*
 * Runs a timed decision popup. Show plays its animation and starts a countdown that drains a
 * slider from full to empty over _decisionTime seconds, then raises OnPopupClosed and deactivates
 * the popup. Skip jumps the countdown ahead; Hide and HideGiftPopup cancel it and raise
 * OnPopupClosed, while NoAds raises OnHidePopupPrice instead. Only one countdown runs at a time
 * because Show stops the stored one before starting another.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PopupScript : MonoBehaviour
{
    public delegate void PopupHandler();
    public static PopupHandler OnPopupClosed = () => { };
    public static PopupHandler OnHidePopupPrice = () => { };

    [SerializeField]
    protected Slider _slider;
    [SerializeField]
    protected float _decisionTime = 10f;
    [SerializeField]
    protected float _skipTime = 6f;

    protected IEnumerator _timerCoroutine;
    protected Animator _animator;
    /// <summary>
    /// Seconds elapsed in the current countdown; TimerCoroutine resets it to 0 when it starts.
    /// </summary>
    protected float _timer = 60f;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        gameObject.SetActive(false);
    }

    public void Skip()
    {
        // Moves the countdown toward its end: with 10 s and a 6 s skip, 3 s elapsed becomes 9 s
        // and 7 s becomes 10 s, which ends the countdown on its next frame.
        _timer = Mathf.Clamp(_timer + _skipTime, 0, _decisionTime);
        SFXControllerScript.Instance.Play("play");
    }

    public void Show()
    {
        _animator.SetTrigger("show");

        // Stops any running countdown before replacing the reference, so a second Show restarts
        // from zero instead of running two loops.
        Interrupt();
        _timerCoroutine = TimerCoroutine();
        StartCoroutine(_timerCoroutine);
    }

    public void Hide()
    {
        Interrupt();
        _animator.SetTrigger("hide");
        _timerCoroutine = null;
        OnPopupClosed();
        // Deactivates 0.1 s later, after the hide trigger has been set.
        DelayedHide();
    }

    public void HideGiftPopup()
    {
        // Like Hide, but with no hide animation and no deactivation.
        Interrupt();
        _timerCoroutine = null;
        OnPopupClosed();
    }

    /// <summary>
    /// Leaves _timerCoroutine set; callers that need it cleared do so themselves.
    /// </summary>
    public void Interrupt()
    {
        if (_timerCoroutine != null)
        {
            StopCoroutine(_timerCoroutine);
        }
    }

    public void NoAds()
    {
        // Raises no OnPopupClosed; deactivating the object also halts its running coroutines in
        // Unity.
        OnHidePopupPrice();
        DelayedHide();
    }

    protected IEnumerator TimerCoroutine()
    {
        _timer = 0f;
        // Exact comparison works because Mathf.Clamp returns _decisionTime itself at the cap.
        while (_timer != _decisionTime)
        {
            yield return null;
            _timer = Mathf.Clamp(_timer + Time.smoothDeltaTime, 0, _decisionTime);
            // Slider shows the remaining fraction: 2.5 s into 10 s gives 0.75.
            _slider.value = (_decisionTime - _timer) / _decisionTime;
        }
        Interrupt();
        OnPopupClosed();
        gameObject.SetActive(false);
    }

    public void DelayedHide()
    {
        StartCoroutine(HideCoroutine());
    }

    protected IEnumerator HideCoroutine()
    {
        yield return new WaitForSeconds(0.1f);
        gameObject.SetActive(false);
    }

    public void videoShow()
    {
        Debug.Log("adshow_2");
    }
}
