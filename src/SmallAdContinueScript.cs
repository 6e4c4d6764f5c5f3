/*
 * Offers a continue after a lost round, with a countdown slider. Show runs the countdown only
 * while the static SmallContinueScript._canShowContinue is set, and it clears the flag, so a
 * second offer in a row falls to NoContinueGame; every way out sets the flag again. When the timer
 * runs out, SkipContinueGame raises SmallContinueScript.OnGameContinueSkipped, while
 * NoContinueGame shows an interstitial ad when one is ready. Each ending hides the object one
 * second later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SmallAdContinueScript : MonoBehaviour 
{
    [SerializeField]
    private Button _adButton;

	[SerializeField] protected Slider _slider;

	protected Animator _animator;
	protected IEnumerator _timerCoroutine;
	protected float _timer;
	[SerializeField] protected float _decisionTime = 5;
	[SerializeField] protected float _skipTime = 1.5f;


	void Awake()
	{
		_animator = GetComponent<Animator>();
		
		gameObject.SetActive(false);
        
	}

	public void Show()
	{
		
		if(SmallContinueScript._canShowContinue)
		{
			SmallContinueScript._canShowContinue = false;
			_animator.SetTrigger("show");
			Interrupt();
			_timerCoroutine = TimerCoroutine();
			StartCoroutine(_timerCoroutine);
		}
		else
		{
			NoContinueGame();
			DelayedHide();
		}
	}

	public void NoContinueGame()
	{
		Interrupt();
		SmallContinueScript._canShowContinue = true;
        if (AdScript.inst.InterstitialAdReadey())
        {
            AdScript.inst.ShowInterstitialAd();
        }


        DelayedHide();
	}

	public void Interrupt()
	{
		if(_timerCoroutine != null)
		{
			StopCoroutine(_timerCoroutine);
		}
	}

	public void Skip()
	{	
		_timer = Mathf.Clamp(_timer + _skipTime, 0, _decisionTime);	
		SFXControllerScript.Instance.Play("play");
	}

	public void SkipContinueGame()
	{
		Interrupt();
        SmallContinueScript._canShowContinue = true;
        SmallContinueScript.OnGameContinueSkipped();
		DelayedHide();
	}

	protected IEnumerator TimerCoroutine()
	{
		_timer = 0;
		// Exact equality ends the loop because Clamp returns _decisionTime itself once the sum
		// passes it: with 5, a timer of 4.9 plus 0.2 becomes exactly 5. Meanwhile the slider falls
		// from 1 to 0.
		while(_timer != _decisionTime)
		{
			yield return null;
			_timer = Mathf.Clamp(_timer + Time.smoothDeltaTime, 0, _decisionTime);
			_slider.value = (_decisionTime - _timer) / _decisionTime;
		}
		_animator.SetTrigger("show");
		SkipContinueGame();
		DelayedHide();
	}

	public void DelayedHide()
	{
		StartCoroutine(HideCoroutine());
	}

	protected IEnumerator HideCoroutine()
	{
		yield return new WaitForSeconds(1);
		gameObject.SetActive(false);
	}
}
