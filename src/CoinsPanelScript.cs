/*
 * Shows a coin reward panel and counts the player's total up in the shared game state.
 * InitAnimation opens it for a free gift, which a banner click also triggers. InitAnimationAfterAd
 * opens it for an ad reward. Both switch the canvas to camera mode, fill the texts and fire
 * OnInitGiftAnimation. AddCoins then adds the gift or ad amount in steps. Skip or SkipAfterAd
 * replays the trigger and closes the matching popup, or for a banner gift fires
 * OnBannerGiftReturn. The static delegates start with empty handlers so they can be invoked
 * without subscribers.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CoinsPanelScript : MonoBehaviour
{
	[SerializeField]
	private Text 			_addCoins;
	[SerializeField]
	private Text 			_allCoins;
	[SerializeField]
	private Animator		_animator;
	[SerializeField]
	private Animator 		_animator_Camera;

	[SerializeField]
	private PopupScript		_giftPopup;
	[SerializeField]
	private PopupScript 	_coinsPopup;
	[SerializeField]
	private GameObject 		_cukierekSpriteRendererContainer;
	[SerializeField]
	private Canvas 			_canvas;

	[SerializeField]
	private int 			_coinsInFreeGift = 10;
	[SerializeField]
	private int 			_coinsForWatchAd = 35;

	/// <summary>
	/// Set through SetGiftPanel or SetEarnCoinsPanel; AddCoins uses it to pick the amount.
	/// </summary>
	private bool 			_isGiftPanel = false;
	/// <summary>
	/// Set by a banner click and cleared by Skip. While it is set, AddCoins pays the gift amount
	/// whatever _isGiftPanel holds.
	/// </summary>
	private bool 			_isGiftBanner = false;

	#region MonoBehaviour

	private void Awake()
	{
		// Subscribed before the panel deactivates itself, so a banner click can open the hidden
		// panel.
		FreeGiftBannerScript.OnBannerClicked += RunAfterBanner;

		gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		FreeGiftBannerScript.OnBannerClicked -= RunAfterBanner;
	}

	#endregion

	public void SetWorldCamera()
	{
		_canvas.renderMode = RenderMode.ScreenSpaceCamera;
	}

	public void SetOverlayCamera()
	{
		_canvas.renderMode = RenderMode.ScreenSpaceOverlay;
	}

	private void RunAfterBanner()
	{
		_isGiftBanner = true;
		InitAnimation();

	}
		
	public void InitAnimation()
	{
		SetWorldCamera();
		gameObject.SetActive (true);
		_cukierekSpriteRendererContainer.SetActive (true);
		// The top text shows only the amount to add; the total shows the value before counting.
		_addCoins.text = _coinsInFreeGift.ToString();
		_allCoins.text = GameStateSingleton.Instance.TotalCoins.ToString();
		
		_animator.SetTrigger("show");
		_animator_Camera.SetTrigger ("show");
		SFXControllerScript.Instance.Play("play");
		SFXControllerScript.Instance.Play("candyAnimation");
		SFXControllerScript.Instance.EnableHighPass();

		OnInitGiftAnimation.Invoke();
	}

	public void InitAnimationAfterAd()
	{
		SetWorldCamera();
		gameObject.SetActive (true);
		_cukierekSpriteRendererContainer.SetActive (true);
		_addCoins.text = _coinsForWatchAd.ToString();
		_allCoins.text = GameStateSingleton.Instance.TotalCoins.ToString();

		_animator.SetTrigger("showAfterAd");
		_animator_Camera.SetTrigger ("showAfterAd");
		SFXControllerScript.Instance.Play("earnCoins");
		

		OnInitGiftAnimation.Invoke();
	}

	public void SetGiftPanel()
	{
		_isGiftPanel = true;
	}

	public void SetEarnCoinsPanel()
	{
		_isGiftPanel = false;
	}

	/// <summary>
	/// A gift or banner counts up the gift amount, the ad panel the ad amount.
	/// </summary>
	public void AddCoins()
	{
		if (_isGiftPanel || _isGiftBanner)
		{
			// Only gift payouts fire OnCoinsReceived. EndGameScript answers it by storing the
			// server time as the new last-gift time.
			OnCoinsReceived.Invoke();
			StartCoroutine(IncreaseCoins(_coinsInFreeGift));
		}
		else
		{
			StartCoroutine(IncreaseCoins(_coinsForWatchAd));
		}

		SFXControllerScript.Instance.Play("candyCounter");
	}

	/// <summary>
	/// Computes the target once. Each step reads the displayed number, adds 2, stores the smaller
	/// of that and the target, and pulses the text. Total 100 plus a gift of 10 runs 102, 104 and
	/// so on up to 110, in five steps about 0.04 s apart. The text must hold the current total,
	/// which the Init methods set.
	/// </summary>
	private IEnumerator IncreaseCoins(int newCoins)
	{
		int maxCoins = GameStateSingleton.Instance.TotalCoins + newCoins;

		while(GameStateSingleton.Instance.TotalCoins < maxCoins)
		{
			int nextTotal = Convert.ToInt32(_allCoins.text) + 2;
			if (nextTotal < maxCoins)
			{
				GameStateSingleton.Instance.TotalCoins = nextTotal;
			} else
			{
				GameStateSingleton.Instance.TotalCoins = maxCoins;
			}
			
			_allCoins.text = GameStateSingleton.Instance.TotalCoins.ToString();

			_allCoins.GetComponent<RectTransform>().localScale = Vector3.one * 1.2f;
			yield return new WaitForSeconds(0.03f);

			_allCoins.GetComponent<RectTransform>().localScale = Vector3.one;
			yield return new WaitForSeconds(0.01f);
		}
	}

	public void Skip()
	{
		_animator.SetTrigger ("show");
		_animator_Camera.SetTrigger ("show");

		// A banner gift returns through its event; a popup gift closes the gift popup.
		if (_isGiftBanner)
		{
			_isGiftBanner = false;
			OnBannerGiftReturn.Invoke();
		} else
		{
			_giftPopup.Hide();
		}

		

	}

	public void SkipAfterAd()
	{
		_animator.SetTrigger ("showAfterAd");
		_animator_Camera.SetTrigger ("showAfterAd");
		_coinsPopup.Hide();
	}

	/// <summary>
	/// Shared signature for the three parameterless events below.
	/// </summary>
	public delegate void InitGiftAnimation();

	public static InitGiftAnimation OnInitGiftAnimation = delegate()
	{
	};

	public static InitGiftAnimation OnCoinsReceived = delegate()
	{
	};

	public static InitGiftAnimation OnBannerGiftReturn = delegate()
	{

	};
}
