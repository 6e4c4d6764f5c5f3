/*
 * Receives ad event names as strings through Callback and logs each one. A failed interstitial or
 * video load schedules a 30-second delay coroutine for that ad kind. Each kind keeps a single
 * coroutine handle, so a new failure stops the pending delay before starting a fresh one. The
 * delay coroutines wait and then end, and every other event case does nothing beyond the log.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdxmiCallback : MonoBehaviour {
    /// <summary>
    /// Handles of the pending delay for each ad kind, null until the first failure; at most one
    /// delay per kind runs at a time.
    /// </summary>
    Coroutine m_interstitialAdCoroutine, m_videoAdCoroutine;

    void Awake () {
        // Keeps this receiver alive across scene loads so ad events still find it.
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// param is an event name; a name not listed in the switch is only logged.
    /// </summary>
    public void Callback(string param)
    {
	Debug.Log("[Adxmi Callback] "+param);
        switch (param) 
        {
            case "onInterstitialPrepared"://插页广告已经准备好
			{
			    Debug.Log("插页广告已经准备好！！");
            }break;
            case "onInterstitialPreparedFailed"://插页广告请求失败	
			{
			    // Stopping the previous delay first means repeated failures within 30 seconds
			    // restart the wait instead of stacking several delays.
			    if (m_interstitialAdCoroutine != null)
				    StopCoroutine(m_interstitialAdCoroutine);
			    m_interstitialAdCoroutine = StartCoroutine(DelayRetryLoadInterstitialAd(30));
            }break;
            case "onInterstitialShown":	
			{
			                                                
            }break;
            case "onInterstitialClicked"://插页广告点击	
			{
			                                                                
            }break;
            case "onInterstitialClosed":		
			{
			                                                
            }break;
			case "onVideoLoaded":	//视频广告准备好
			{
			                                        
            }break;
			case "onVideoShow":	//视频广告展示成功
			{
			                                        
            }break;
			case "onVideoStarted":	//视频开始播放
			{
			                                        
            }break;
			case "onVideoClosed":	//视频广告关闭
			{
			                                        
            }break;
			case "onVideoRewarded"://给玩家发放奖励
			{
			                                        
            }break;
			case "onVideoClick"://视频广告点击	
			{
			                                        
            }break;
			case "onVideoLoadFailed"://视频广告请求失败	
			{
			    if (m_videoAdCoroutine != null)
				    StopCoroutine (m_videoAdCoroutine);
			    m_videoAdCoroutine = StartCoroutine (DelayRetryLoadVideoAd (30));                     
            }break;
        }
    }

    IEnumerator DelayRetryLoadInterstitialAd(float delaySeconds)
    {
		// WaitForSeconds counts scaled time, so the wait does not advance while Time.timeScale is
		// 0, as it is while the buy screen is enabled.
		yield return new WaitForSeconds(delaySeconds);
    }

    IEnumerator DelayRetryLoadVideoAd(float delaySeconds)
    {
		yield return new WaitForSeconds(delaySeconds);
    }
}
