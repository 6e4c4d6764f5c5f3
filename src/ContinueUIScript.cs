/*
 * Continue prompt that offers to pay coins, in two looks: Show uses solid purple for the icon and
 * texts, ShowGrayed a pale translucent lilac. Both enable the coin button and show the price. If
 * the shared _canShowContinue flag allows, they clear it, play "show", call Interrupt and start a
 * new TimerCoroutine. Otherwise they end without continuing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueUIScript : SmallContinueScript
{
	[SerializeField]
	private Button 		_coinsButton;

	[SerializeField]
	private Image 		_payCoinsIcon;
	[SerializeField]
	private Text 		_payCoinsText;

	public void ShowGrayed(int coinsToPay)
	{
		_coinsButton.interactable = true;

		_payCoinsIcon.color = new Color(0.819f, 0.792f, 0.898f,0.8f); //#CFCAE5 with 0.8 alpha

		_coinsToPay = coinsToPay;
		_coinsText.text = _coinsToPay.ToString();

		// Prices below 100 use size 64: 99 gets 64, 100 gets 54.
		if (coinsToPay <100)
		{
			_coinsText.fontSize = 64;
		}
		else
		{
			_coinsText.fontSize = 54;
		}

		_coinsText.color = new Color(0.819f, 0.792f, 0.898f,0.8f); //#CFCAE5 with 0.8 alpha
		_payCoinsText.color = new Color(0.819f, 0.792f, 0.898f,0.8f); //#CFCAE5 with 0.8 alpha

		// The flag is used up here, so a second call before something resets it takes the
		// no-continue branch.
		if (_canShowContinue)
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

	public override void Show(int coinsToPay)
	{
		_coinsButton.interactable = true;

		_payCoinsIcon.color = new Color(0.33f, 0.168f, 0.62f); //#542A9E

		_coinsToPay = coinsToPay;
		_coinsText.text = _coinsToPay.ToString();

		if (coinsToPay <100)
		{
			_coinsText.fontSize = 64;
		}
		else
		{
			_coinsText.fontSize = 54;
		}

		_coinsText.color = new Color(0.33f, 0.168f, 0.62f); //#542A9E
		_payCoinsText.color = new Color(0.33f, 0.168f, 0.62f); //#542A9E

		if (_canShowContinue)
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

}
