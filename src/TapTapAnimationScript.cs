/*
 * Shows the pre-round prompt, either a "Click on screen" message or a 3-2-1 countdown, chosen by
 * _enableCountdown. The object hides itself in Awake and reappears when
 * MagnetoScript.OnCountDownStart or TutorialScript.OnTutorialFinished fires. InitCountDownNextTime
 * then raises CanStartGame, hides the object and flips the flag, so prompt and countdown alternate
 * between rounds. Skipping a continue or the no-ad-and-coins ending resets the flag, so the next
 * start shows the prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TapTapAnimationScript : MonoBehaviour
{
    public delegate void CountDownHandler();
    public static CountDownHandler OnCountDownHandlerStop = () => { };
    public static CountDownHandler CanStartGame = () => { };
    public static CountDownHandler StartTutorialFirst = () => { };

    [SerializeField]
    private Animator _animator;

    private bool _enableCountdown;

    void Awake()
    {
        SmallContinueScript.OnGameContinueSkipped += ResetCountdown;
		EndGameScript.OnNoAdAndCoins += ResetCountdown;
        MagnetoScript.OnCountDownStart += InitAnimation;
        TutorialScript.OnTutorialFinished += InitAnimationAfterTutorial;

        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        SmallContinueScript.OnGameContinueSkipped -= ResetCountdown;
        EndGameScript.OnNoAdAndCoins -= ResetCountdown;
		MagnetoScript.OnCountDownStart -= InitAnimation;
        TutorialScript.OnTutorialFinished -= InitAnimationAfterTutorial;
    }

    public void InitAnimationAfterTutorial()
    {
        // Runs only when the tutorial has not yet been marked shown, and it sets _enableCountdown.
        if (GameStateSingleton.Instance.WasTutorialShowed == false)
        {
            gameObject.SetActive(true);
            GetComponentInChildren<Text>().text = "Click on screen";
            _animator.speed = 1f;
            _animator.SetTrigger("showAfterTutorial");
            
            _enableCountdown = true;
        }
    }

    public void InitAnimation()
    {
        gameObject.SetActive(true);

        // Before the tutorial has been shown no prompt plays, and CanStartGame is raised right
        // away.
        if (GameStateSingleton.Instance.WasTutorialShowed == true) 
        {
            if (_enableCountdown == false)
            {
                GetComponentInChildren<Text>().text = "Click on screen";
                _animator.speed = 1f;
                _animator.SetTrigger("show");
            }
            else
            {
                GetComponentInChildren<Text>().text = "3";
                _animator.speed = 0.5f;
                _animator.SetTrigger("showCountdown");
            }
        }
        else
        {
            CanStartGame();
        }
    }

    public void ResetCountdown()
    {
        _enableCountdown = false;
    }

    /// <summary>
    /// Parses the label as a 16-bit integer and writes it back one lower, so "3" becomes "2"; does
    /// nothing unless _enableCountdown is set.
    /// </summary>
    public void DecreaseCountDown()
    {
        if (_enableCountdown == true)
        {
            GetComponentInChildren<Text>().text = (Convert.ToInt16(GetComponentInChildren<Text>().text) - 1).ToString();
        }
    }

    public void InitCountDownNextTime()
    {
        if (_enableCountdown == false)
            _enableCountdown = true;
        else
            _enableCountdown = false;

        CanStartGame();
        gameObject.SetActive(false);
    }

    public void ReleaseCountDownEvent()
    {
        OnCountDownHandlerStop();
    }

    public void PlayCountDownClip()
    {
        SFXControllerScript.Instance.Play("countDown");
    }
}
