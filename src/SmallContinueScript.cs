/*
 * Offers to continue a lost round for coins, with a countdown slider that Skip shortens by
 * _skipTime seconds. Show stops at once when the player cannot afford the price; otherwise it uses
 * the static _canShowContinue flag so only one offer runs at a time. PayCoins, NoContinueGame and
 * SkipContinueGame each set the flag again. Paying raises OnPayCoinsToContinue, skipping or
 * letting the timer expire raises OnGameContinueSkipped, and each ending hides the object a second
 * later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SmallContinueScript : MonoBehaviour 
{
	[SerializeField] protected Slider _slider;
	[SerializeField] protected Text _coinsText;

    public delegate void SmallContinueHandler();
    /// <summary>
    /// Shared with SmallAdContinueScript, which reads and sets it the same way.
    /// </summary>
    public static bool _canShowContinue = true;
	public static SmallContinueHandler OnPayCoinsToContinue = ()=>{};
	public static SmallContinueHandler OnGameNoContinue = ()=>{};
	public static SmallContinueHandler OnGameContinueSkipped = ()=>{};

	protected IEnumerator _timerCoroutine;
	protected float _timer;
	protected Animator _animator;
	protected int _coinsToPay;
	[SerializeField] protected float _decisionTime = 5;
	[SerializeField] protected float _skipTime = 1.5f;


	void Awake()
	{
		_animator = GetComponent<Animator>();
        // ShowGetCoins runs whenever OnGameNoContinue is raised; the matching removal is in
        // OnDestroy.
        OnGameNoContinue += ShowGetCoins;
		
		gameObject.SetActive(false);
        
	}

	public virtual void Show(int coinsToPay)
	{
		_coinsToPay = coinsToPay;
		_coinsText.text = _coinsToPay.ToString();
		
		// Without enough coins no countdown starts, and the flag is reset at once.
		if(!HasCoins(_coinsToPay))
		{
			NoContinueGame();
			return;
		}
		
		
		if(_canShowContinue)
		{
			_canShowContinue = false;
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

	public void Skip()
	{	
		_timer = Mathf.Clamp(_timer + _skipTime, 0, _decisionTime);	
		SFXControllerScript.Instance.Play("play");
	}
	
	public void continueGame()
	{
        Debug.Log("click here");
        Interrupt();        
    }

	public void PayCoins()
	{
		// Coins are checked again at payment because the total may have changed while the
		// countdown ran; if they fall short, the offer is skipped instead.
		if(GameStateSingleton.Instance.TotalCoins >= _coinsToPay)
		{
			SFXControllerScript.Instance.Play("play");
			GameStateSingleton.Instance.TotalCoins -= _coinsToPay;
			
            Interrupt();                        
			_canShowContinue = true;
            
			OnPayCoinsToContinue();
			DelayedHide();
		}
		else
		{
			SkipContinueGame();
		}
	}

	public void NoContinueGame()
	{
		Interrupt();
		_canShowContinue = true;
        DelayedHide();
	}

	public void SkipContinueGame()
	{
		Interrupt();
		_canShowContinue = true;
		OnGameContinueSkipped();
		DelayedHide();
	}

	public void Interrupt()
	{
		if(_timerCoroutine != null)
		{
			StopCoroutine(_timerCoroutine);
		}
	}

	protected bool HasCoins(int coinsToPay)
	{
		return GameStateSingleton.Instance.TotalCoins >= coinsToPay;
	}

	protected IEnumerator TimerCoroutine()
	{
		_timer = 0;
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

    void OnDestroy()
    {
        OnGameNoContinue -= ShowGetCoins;

    }

    /// <summary>
    /// Opens EndGameScript's coin panel when a rewarded video is ready and the panel is not already
    /// active; otherwise it only logs an error.
    /// </summary>
    public void ShowGetCoins()
    {
        if (AdScript.inst.VideoAdReadey())
        {
            if (!EndGameScript.egs._coins.gameObject.activeSelf)
            {
                EndGameScript.egs.CoinShow();
            }
        }
        else
        {
            Debug.LogError("noAd");
        }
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
