/*
 * Runs the end-of-round result screen, driven by static events from other game scripts that are
 * wired in Awake and unwired in OnDestroy. Show builds the panel and a display copy of the player
 * avatar that slides into place, and SetScore and SetScored fill in the counters. HideSpriteCanvas
 * slides the copy out before a new start, and GoToMain returns to the main panel after an ad. A
 * high-score flag set by HudScript.NewHighScore is read and cleared by the next Show. Setting and
 * Shareing toggle overlay panels through CanvasGroup, and static fields keep their open state.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ResultScript : MonoBehaviour
{
    [SerializeField] private GameObject _light;
    [SerializeField] private Text _rolledItems;
    [SerializeField] private Text _bestScore;
    [SerializeField] private GameObject _bestScoreSprite;
    [SerializeField] private GameObject _highScoreSprite;
    [SerializeField] private ParticleSystem _confetti;
    [SerializeField] private GameObject _spriteRendererBackground;
    [SerializeField] private Transform _avatarResultContainer;
    [SerializeField] private GameObject _avatar;
    [SerializeField] private GameObject _newLogo;
    [SerializeField] private GameObject _settingsPanle;
    [SerializeField] private GameObject _sharePanle;
    [SerializeField] private GameObject _settingPanle;
    [SerializeField] private GameObject _outButton;
    [SerializeField] private GameObject _shareButton;
    [SerializeField] private GameObject _shareTimeing;
    [SerializeField] private GameObject _shareTimeing_1;

    public delegate void ResultPanelHandler();
    /// <summary>
    /// Each event starts with an empty handler so it can be invoked without a null check even when
    /// nothing has subscribed.
    /// </summary>
    public static ResultPanelHandler OnResultShow = () => { }; 
    public static ResultPanelHandler OnSkipShow = () => { };     
    public static ResultPanelHandler OnScoreSet = () => { }; 

    public static ResultScript rs;
    private Animator _animator;
    /// <summary>
    /// Static toggle state; Awake clears it, as the panels of a newly loaded screen start closed.
    /// </summary>
    public static int settingNum=0;
    public static int shareNum=0;
    private GameObject _avatarCopy;
    private bool _dontCopyAvatar = false;
    /// <summary>
    /// Set by the NewHighScore event and cleared once Show has displayed the high-score variant.
    /// </summary>
    private bool _highscore = false;
    public static bool splash = false;
    [SerializeField]
    private Canvas _canvas;

    public MagnetoScript _magneto;
    public GameObject _coins;
    public GameObject _prize;
    public Animator _mainPanel;

    void Awake()
    {
        rs = this;
        settingNum = shareNum = 0;
        //Set main camera to canvas
        _canvas.worldCamera = Camera.main;

        _animator = GetComponent<Animator>();
        // Every subscription here has a matching removal in OnDestroy; the events are static, so
        // without it they would keep calling a destroyed instance after a scene reload.
        SmallContinueScript.OnGameContinueSkipped += this.Show;
        MagnetTableScript.OnScore += SetScore;
        MagnetTableScript.OnScored += SetScored;
        MagnetoScript.OnPreStart += HideSpriteCanvas;
        PrizePanelAvatar.OnSelectedNewAvatar += DontCopyAvatar;
        HudScript.NewHighScore += HighScore;
        EndGameScript.OnNoAdAndCoins += this.Show;
        AdScript.OnWatchAdToEnd += GoToMain;
    }

    void Start()
    {
        // Visitors get no share or logout button, and the settings panel moves 170 units down in
        // local space.
        if (UserInfo.vcoter == "visitor")
        {
            _shareButton.SetActive(false);
            _outButton.SetActive(false);
            _settingPanle.transform.localPosition = new Vector3(_settingPanle.transform.localPosition.x, _settingPanle.transform.localPosition.y-170f, _settingPanle.transform.localPosition.z);
        }
        ShowTimeingBg(PlayerPrefs.GetString("LoginTai"));
    }

    /// <summary>
    /// Runs when AdScript.OnWatchAdToEnd fires: it re-triggers this panel's "show", hides
    /// _settingPanle by zeroing its CanvasGroup alpha and turning off raycasts and interaction,
    /// restarts the round through _magneto, clears effects and shows the main panel.
    /// </summary>
    void GoToMain()
    {
            GetComponent<Animator>().SetTrigger("show");
            _settingPanle.GetComponent<CanvasGroup>().alpha = 0;
            _settingPanle.GetComponent<CanvasGroup>().blocksRaycasts = false;
            _settingPanle.GetComponent<CanvasGroup>().interactable = false;
            _magneto.RestartGame();
            _magneto.PlayRestartGameSound();
            StopParticles();
            _light.GetComponent<DisableLight>().DisableMe();
            _prize.SetActive(false);
            _coins.SetActive(false);
            _mainPanel.SetTrigger("show");
    }


	void OnDestroy()
	{
        SmallContinueScript.OnGameContinueSkipped -= this.Show;
		MagnetTableScript.OnScore -= SetScore;
		MagnetTableScript.OnScored -= SetScored;
        MagnetoScript.OnPreStart -= HideSpriteCanvas;
        PrizePanelAvatar.OnSelectedNewAvatar -= DontCopyAvatar;
        HudScript.NewHighScore -= HighScore;
        EndGameScript.OnNoAdAndCoins -= this.Show;
        AdScript.OnWatchAdToEnd -= GoToMain;
	}

    public void SetWorldCamera()
    {
        _canvas.renderMode = RenderMode.WorldSpace;
    }

    public void SetOverlayCamera()
    {
        _canvas.renderMode = RenderMode.ScreenSpaceOverlay;
    }

    /// <summary>
    /// Acts only while an avatar copy exists; Unity's == reports a destroyed object as null, so
    /// once FadeOutAvatar has destroyed the copy, later OnPreStart events do nothing here.
    /// </summary>
    public void HideSpriteCanvas(MagnetoScript magneto)
    {
        if (_avatarCopy != null)
        {
            _spriteRendererBackground.GetComponent<Animator>().SetTrigger("Hide");
            StartCoroutine(FadeOutAvatar());
        }
    }

    public void DontCopyAvatar(string avatarName)
    {
        _dontCopyAvatar = true;
        Debug.Log("Niby nowy " + avatarName);
    }

    private void HighScore()
    {
        _highscore = true;
    }

    public void StopParticles()
    {
        _confetti.Stop();
    }

    public void Show()
    {
        SetWorldCamera();
        SFXControllerScript.Instance.EnableHighPass();
		_light.SetActive(true);		
		// A normal result shows the best-score counter reset to "0"; a high score swaps in the
		// high-score sprite, confetti and sound, and consumes the flag so the next result is
		// normal again.
		if(!_highscore)
		{
            _bestScore.gameObject.SetActive(true);
			_bestScore.text = "0";
            _bestScoreSprite.gameObject.SetActive(true);
            _highScoreSprite.gameObject.SetActive(false);
		}
		else
		{
            _bestScore.gameObject.SetActive(false);
            _bestScoreSprite.gameObject.SetActive(false);
            _highScoreSprite.gameObject.SetActive(true);
			_confetti.Play();
            SFXControllerScript.Instance.Play("highScore");
            _highscore = false;
		}
		_rolledItems.text = "0";
        _animator.SetTrigger("show");
        _spriteRendererBackground.SetActive(true);
        _spriteRendererBackground.GetComponent<Animator>().SetTrigger("Show");

        // The copy starts 20 units below its container's origin so FadeInAvatar can slide it up to
        // zero.
        _avatarCopy = (GameObject)GameObject.Instantiate(_avatar, Vector3.zero, Quaternion.identity);
        Destroy(_avatarCopy.GetComponent<MagnetTableScript>());
        _avatarCopy.GetComponent<CharacterMagnetoReplace>().RemoveAvatar();
        _avatarCopy.transform.SetParent(_avatarResultContainer);
        _avatarCopy.transform.localPosition = new Vector3(0, -20, 0);

        // Higher scores shrink the copy by log(score)/log(5000)*0.4 of its scale: score 25 gives
        // about 0.15, leaving 85%, and score 5000 gives 0.4, leaving 60%. Scores of 0 and 1 are
        // skipped, since log 0 is negative infinity and log 1 would change nothing.
        if (GameStateSingleton.Instance.CurrentScore > 1)
        {
            _avatarCopy.transform.localScale -= _avatarCopy.transform.localScale * (Mathf.Log(GameStateSingleton.Instance.CurrentScore)/Mathf.Log(5000f)*0.4f);
        }
        
        _avatarCopy.transform.localRotation = Quaternion.LookRotation(Camera.main.transform.position);

        StartCoroutine(FadeInAvatar());
        SFXControllerScript.Instance.Play("slideUp");

        if (_avatarCopy.GetComponentInChildren<ParticleSystem>())
        {
            _avatarCopy.GetComponentInChildren<ParticleSystem>().Stop();
        }

        OnResultShow();
        AdScript.ifLoad = true;
    }

    /// <summary>
    /// Each frame moves the copy 10 × deltaTime of its remaining way to the origin and stops within
    /// 0.1 units. At 60 fps that is a sixth per frame, so the 20-unit drop from Show closes in
    /// roughly 29 frames; Vector3.Lerp clamps its factor, so below 10 fps the copy lands in one
    /// step.
    /// </summary>
    IEnumerator FadeInAvatar()
    {
        bool _isOnPlace = false;
        while (!_isOnPlace)
        {
            _avatarCopy.transform.localPosition = Vector3.Lerp(_avatarCopy.transform.localPosition, Vector3.zero, Time.deltaTime * 10);

            if (Vector3.Distance(_avatarCopy.transform.localPosition, Vector3.zero) < 0.1f)
            {
                _isOnPlace = true;
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Uses the same easing toward (0, -10, 0); the copy is destroyed, the background hidden and
    /// New_Show run only after it arrives.
    /// </summary>
    IEnumerator FadeOutAvatar()
    {
        bool _isOnPlace = false;
        while (!_isOnPlace)
        {
            _avatarCopy.transform.localPosition = Vector3.Lerp(_avatarCopy.transform.localPosition, new Vector3(0, -10, 0), Time.deltaTime * 10);

            if (Vector3.Distance(_avatarCopy.transform.localPosition, new Vector3(0, -10, 0)) < 0.1f)
            {
                _isOnPlace = true;
            }
            else
            {
                yield return null;
            }
        }

        Destroy(_avatarCopy);
        _spriteRendererBackground.SetActive(false);

        New_Show();
    }

	public void Skip()
	{
		_light.SetActive(true);
        _animator.SetTrigger("show");
        _spriteRendererBackground.SetActive(true);
        OnSkipShow();
	}
	
	/// <summary>
	/// Handles each MagnetTableScript.OnScore event; the score argument is not used, since the best
	/// score is read from GameStateSingleton, and a tick sound plays on every call.
	/// </summary>
	public void SetScore(int counter, int score)
	{
		_bestScore.text = GameStateSingleton.Instance.BestScore.ToString();
		SFXControllerScript.Instance.Play("scoreCounter");			
		_rolledItems.text = counter.ToString();
	}
	
	void SetScored(int counter, int score)
	{
		_bestScore.text = GameStateSingleton.Instance.BestScore.ToString();
		_rolledItems.text = counter.ToString();
        _animator.SetTrigger("show");
	}

    /// <summary>
    /// Consumes MagnetTableScript.ifNew: the logo shows for one result, and clearing the flag hides
    /// it on later results.
    /// </summary>
    void New_Show()
    {
        if (MagnetTableScript.ifNew)
        {
            _newLogo.gameObject.SetActive(true);
            MagnetTableScript.ifNew = false;
        }
        else
        {
            _newLogo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Switches the settings panel between visible-and-clickable and hidden-and-click-through by
    /// setting CanvasGroup alpha, blocksRaycasts and interactable together; settingNum records the
    /// current state.
    /// </summary>
    public void Setting()
    {
        if (settingNum == 0)
        {
            _settingsPanle.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            _settingsPanle.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
            _settingsPanle.gameObject.GetComponent<CanvasGroup>().interactable = true;
            settingNum = 1;
        }
        else
        {
            _settingsPanle.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _settingsPanle.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
            _settingsPanle.gameObject.GetComponent<CanvasGroup>().interactable = false;
            settingNum = 0;
        }
        
    }

    public void Shareing()
    {
        if (shareNum == 0)
        {
            _sharePanle.gameObject.GetComponent<CanvasGroup>().alpha = 1;
            _sharePanle.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = true;
            _sharePanle.gameObject.GetComponent<CanvasGroup>().interactable = true;
            shareNum = 1;
        }
        else
        {
            _sharePanle.gameObject.GetComponent<CanvasGroup>().alpha = 0;
            _sharePanle.gameObject.GetComponent<CanvasGroup>().blocksRaycasts = false;
            _sharePanle.gameObject.GetComponent<CanvasGroup>().interactable = false;
            shareNum = 0;
        }

    }

    /// <summary>
    /// Exactly one of the two share-timing objects is active: _shareTimeing_1 when the argument
    /// equals "qq", and _shareTimeing for anything else, including null.
    /// </summary>
    public void ShowTimeingBg(string s)
    {
        if (s == "qq")
        {
            _shareTimeing.SetActive(false);
            _shareTimeing_1.SetActive(true);
        }
        else
        {
            _shareTimeing.SetActive(true);
            _shareTimeing_1.SetActive(false);
        }
    }

    /// <summary>
    /// Clears UserInfo.vcoter, sets splash and loads scene index 0 asynchronously; static fields
    /// keep these values across the load.
    /// </summary>
    public void LoginOut()
    {
        UserInfo.vcoter = string.Empty;
        splash = true;
        Application.LoadLevelAsync(0);
    }
}
