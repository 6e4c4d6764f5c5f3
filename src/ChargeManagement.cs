/*
 * Trial timer that counts played seconds, saved under HasPlayTime, against a 900-second limit and
 * shows the time remaining. Once the limit is passed it opens the buy screen. A nonzero buy value,
 * loaded from HasBuy or set by msyandroidCallback.paySuccess, hides both the timer and the buy
 * screen. Only the first instance survives scene changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChargeManagement : MonoBehaviour
{

    public GameObject buyUI,timeUI;
    public Text texMinute;
    public Text texSecond;
    public int playTime;

    public static int buy;
    private float time;
    private float canPlayTime;

    void Awake()
    {
        // A copy arriving with a later scene removes itself, so the persisted first instance keeps
        // counting.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }
    }
	// Use this for initialization
	void Start () {
        DontDestroyOnLoad(gameObject); 
        playTime = PlayerPrefs.GetInt("HasPlayTime", 0);
        buy = PlayerPrefs.GetInt("HasBuy", 0);
        time = 0;
        canPlayTime = 900;
        if(playTime <= canPlayTime)
        {
            // Example: playTime 125 leaves 775 seconds, shown as 12 and 55; seconds are not
            // zero-padded, so 5 shows as "5".
            texMinute.text =((int) (canPlayTime- playTime) / 60).ToString();
            texSecond.text = ((canPlayTime - playTime) % 60).ToString();
            if (!timeUI.activeSelf)
            {
                timeUI.SetActive(true);
            }
        }
        else
        {
            timeUI.SetActive(false);
        }
	}
	
    void FixedUpdate()
    {
        if (buy != 0)
        {
            if (buyUI.activeSelf)
            {
                buyUI.SetActive(false);
            }
            timeUI.SetActive(false);
            return;
        }
        // The limit is inclusive: the count runs up to 901 before the buy branch is taken.
        if (playTime <= canPlayTime)
        {
            if(time < 1)
            {
                // In FixedUpdate, Time.deltaTime is the fixed step; any time past one second is
                // dropped when time is reset to 0.
                time += Time.deltaTime;
            }
            else
            {
                playTime++;
                texMinute.text = ((int)(canPlayTime - playTime) / 60).ToString();
                texSecond.text = ((canPlayTime - playTime) % 60).ToString();
                if (!timeUI.activeSelf)
                {
                    timeUI.SetActive(true);
                }
                // Saved each second so a restart resumes from the last whole second.
                PlayerPrefs.SetInt("HasPlayTime", playTime);
                time = 0;
            }
        }
        else
        {
            PlayerPrefs.SetInt("HasPlayTime", playTime);
            timeUI.SetActive(false);
            // Runs on every fixed step past the limit, until the buy screen's timeScale of 0 stops
            // FixedUpdate.
            GoToBuy();
        }


    }

    // FixedUpdate stops while the buy screen holds Time.timeScale at 0, so a purchase made there
    // hides the screen here.
    void Update()
    {
        if (buy != 0 && buyUI.activeSelf)
        {
            buyUI.SetActive(false);
        }
    }

    public void GoToBuy()
    {
        buyUI.SetActive(true);
    }
    void OnDestroy()
    {
        // Saves the current count once more when this object is destroyed.
        PlayerPrefs.SetInt("HasPlayTime", playTime);
    }
}
