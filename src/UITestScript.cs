/*
 * Continue events from coins or ads start a 5-second delayed sequence that animates the HUD and
 * opens one of two continue dialogs. CheckGift shows the gift popup at most once per 180 seconds
 * and otherwise alternates between the prize and coins popups.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UITestScript : MonoBehaviour {

	[SerializeField]private HudScript _hud;
	[SerializeField]private ContinueUIScript _continue;
	[SerializeField]private SmallContinueScript _smallContinue;
	[SerializeField]private PopupScript _prize;
	[SerializeField]private PopupScript _gift;
	[SerializeField]private PopupScript _coins;

	private bool _givePrize;
	private System.DateTime _lastCheck;
	private int _giftTimer = 180;
	
	private void Awake(){
		// The events are static, so OnDestroy must unsubscribe, or they would keep calling
		// StartGame on a destroyed object.
		SmallContinueScript.OnPayCoinsToContinue += StartGame;
		AdScript.OnWatchAdToContinue += StartGame;
	}

	private void OnDestroy(){
		SmallContinueScript.OnPayCoinsToContinue -= StartGame;
		AdScript.OnWatchAdToContinue -= StartGame;
	}
	
	public void StartGame(){
		StartCoroutine(StartGameCoroutine());
	}
	
	public void CheckGift(){
		// _lastCheck starts at DateTime.MinValue, so the first call always shows the gift.
		if((System.DateTime.Now - _lastCheck).TotalSeconds >= _giftTimer){
			_lastCheck = System.DateTime.Now;
			_gift.gameObject.SetActive(true);
			_gift.Show();
		} else {
			if(_givePrize){
				_prize.gameObject.SetActive(true);
				_prize.Show();
			}
			else {
				_coins.gameObject.SetActive(true);
				_coins.Show();
			}
			_givePrize = !_givePrize;
		}
	}
	
	private IEnumerator StartGameCoroutine(){
		yield return new WaitForSeconds(5f);
		_hud.TriggerAnimation();
		// Range(0,10) gives 0–9, so 5 of the 10 values pick the full continue dialog.
		if(Random.Range(0,10)%2==0){
			_continue.gameObject.SetActive(true);
			_continue.Show(Random.Range(0,20));
		} else {
			_smallContinue.gameObject.SetActive(true);
			_smallContinue.Show(Random.Range(0,20));
		}
	}	

}
