/*
 * Shows one achievement in a scrollable list: the cell's data object is an achievement id, which
 * is looked up in AchievementManager for its texts and target length. Progress comes from
 * PlayerPrefs, either a running count under a statistics key or a marker key that exists once a
 * level was reached. Three buttons show the state: hideBtn while unfinished, showBtn when the goal
 * is met but unclaimed, finBtn once a Finish_ach_<id> key exists. ConfigureCellData resets the
 * cell and then calls finish_Achevment, which picks the rule for the id.
 */
using UnityEngine;
using UnityEngine.UI;
public class Realization :ScrollableCell
{
	/// <summary>
	/// Set by each Awake, so it refers to the cell that woke most recently.
	/// </summary>
	public static Realization relalization=null;
	[SerializeField]
	Text  Achievementdescription =null;
	[SerializeField]
	Text AchievementAward =null ;
	[SerializeField]
	Text ID =null;
	[SerializeField]
	GameObject hideBtn = null;
	[SerializeField]
	GameObject showBtn = null;
	[SerializeField]
	GameObject finBtn = null;
	[SerializeField]
	Text SpeedTxt=null;
	[SerializeField]
	Image Skill=null;
	void Awake()
	{
		relalization = this;
	}
	/// <summary>
	/// A null dataObject leaves the cell unchanged; otherwise dataObject must print as an integer
	/// or int.Parse throws.
	/// </summary>
	public override void ConfigureCellData(){
		if(dataObject==null){
			return;
		}
		int index = int.Parse (dataObject.ToString());
		AchievementAward.text =Singletons<AchievementManager>.Instance.GetItem (index).AchievementAward ;
		Achievementdescription.text = Singletons<AchievementManager>.Instance.GetItem(index).Achievementdescription;
		ID.text = dataObject.ToString ();
		// Naming the GameObject after the id lets RefreshData.btnClick read the id back from the
		// parent of the pressed button.
		gameObject.name=ID.text;
		// The empty bar and 0/0 stay visible for ids with no case below, or whose marker key is
		// absent.
		Skill.fillAmount = 0;
		SpeedTxt.text = 0 +"/"+ 0;
		finish_Achevment (int.Parse(dataObject.ToString()));
	}
	/// <summary>
	/// Count ids draw the bar from a PlayerPrefs count and unlock buttons at a hard-coded threshold
	/// that is separate from AchievementLength, which only scales the bar. Marker ids 3, 4, 7, 8,
	/// 11, 12, 15, 16, 19, 20, 23 and 24 draw a full bar and unlock only when their current_..._10
	/// or _30 key exists.
	/// </summary>
	public  void finish_Achevment(int achievementId){
		// Default before the checks: only hideBtn shows, and refreshBtn replaces it once a goal is
		// met.
		hideBtn.SetActive (true);
		showBtn.SetActive (false);
		finBtn.SetActive (false);
		switch (achievementId) {
		// Example: with statisticsWarningColumn at 12, id 1 (threshold 10) unlocks while id 2
		// (threshold 30) only shows progress.
		case 1:
			refreshObj (achievementId,"statisticsWarningColumn");
            if (PlayerPrefs.GetInt("statisticsWarningColumn") >= 10)
            {
                refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 2:
			refreshObj (achievementId,"statisticsWarningColumn");
                if (PlayerPrefs.GetInt("statisticsWarningColumn") >= 30)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 3:
               // The marker counts as reached whatever value it holds.
               if (PlayerPrefs.HasKey("current_statisticsWarningColumn_10"))
               {
                    refreshObj(achievementId);
                    refreshBtn(achievementId);
                        Debug.Log("完成当前任务");
                }
			break;
		case 4:
			if (PlayerPrefs.HasKey("current_statisticsWarningColumn_30")) {
				refreshObj(achievementId);
				refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 5:
			// Each resource group repeats the pattern of ids 1 to 4: count levels at 10 and 30,
			// then two marker levels.
			refreshObj (achievementId,"statistcsJar");
                if (PlayerPrefs.GetInt("statistcsJar") >= 10)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 6:
			refreshObj (achievementId,"statistcsJar");
                if (PlayerPrefs.GetInt("statistcsJar") >= 30)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 7:
			if (PlayerPrefs.HasKey("current_statistcsJar_10")) {
				refreshObj(achievementId);
				refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 8:
			if (PlayerPrefs.HasKey("current_statistcsJar_30")) {
				refreshObj(achievementId);
				refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 9:
			refreshObj (achievementId,"statistcsBurshwood");
                if (PlayerPrefs.GetInt("statistcsBurshwood") >= 10)
                {
                    refreshBtn(achievementId);
                      Debug.Log("完成当前任务");
                   
                }
			break;
		case 10:
			refreshObj (achievementId,"statistcsBurshwood");
                if (PlayerPrefs.GetInt("statistcsBurshwood") >= 30)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 11:
			 if (PlayerPrefs.HasKey("current_statistcsBurshwood_10"))
            {
                refreshObj(achievementId);
                refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 12:
              if (PlayerPrefs.HasKey("current_statistcsBurshwood_30"))
            {
                refreshObj(achievementId);
                refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 13:
			refreshObj (achievementId,"statistcsBarricade");
                if (PlayerPrefs.GetInt("statistcsBarricade") >= 10)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 14:
			refreshObj (achievementId,"statistcsBarricade");
                if (PlayerPrefs.GetInt("statistcsBarricade") >= 30)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 15:
			if (PlayerPrefs.HasKey("current_statistcsBarricade_10")) {
				refreshObj(achievementId);
				refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 16:
			if (PlayerPrefs.HasKey("current_statistcsBarricade_30")) {
				refreshObj(achievementId);
				refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 17:
			refreshObj (achievementId,"statistcsCartion");
                if (PlayerPrefs.GetInt("statistcsCartion") >= 10)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 18:
			refreshObj (achievementId,"statistcsCartion");
                if (PlayerPrefs.GetInt("statistcsCartion") >= 30)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 19:
			if (PlayerPrefs.HasKey("current_statistcsCartion_10")) {
				refreshObj(achievementId);
				refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 20:
			if (PlayerPrefs.HasKey("current_statistcsCartion_30")) {
				refreshObj(achievementId);
				refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 21:
			refreshObj (achievementId,"statistcsBench");
                if (PlayerPrefs.GetInt("statistcsBench") >= 10)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 22:
			refreshObj (achievementId,"statistcsBench");
                if (PlayerPrefs.GetInt("statistcsBench") >= 30)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 23:
			if (PlayerPrefs.HasKey("current_statistcsBench_10")) {
				refreshObj(achievementId);
				refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		case 24:
			if (PlayerPrefs.HasKey("current_statistcsBench_30")) {
				refreshObj(achievementId);
				refreshBtn(achievementId);
                 Debug.Log("完成当前任务");
            }
			break;
		// Death and cumulative counts have only count rules: 20, 50 and 100, then 500 and 1000.
		case 25:
			refreshObj (achievementId,"statistcsDeath");
                if (PlayerPrefs.GetInt("statistcsDeath") >= 20)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 26:
			refreshObj (achievementId,"statistcsDeath");
                if (PlayerPrefs.GetInt("statistcsDeath") >= 50)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 27:
			refreshObj (achievementId,"statistcsDeath");
                if (PlayerPrefs.GetInt("statistcsDeath") >= 100)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 28:
			refreshObj (achievementId,"statistcsCumulative");
                if (PlayerPrefs.GetInt("statistcsCumulative") >= 500)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		case 29:
			refreshObj (achievementId,"statistcsCumulative");
                if (PlayerPrefs.GetInt("statistcsCumulative") >= 1000)
                {
                    refreshBtn(achievementId);
                     Debug.Log("完成当前任务");
                }
			break;
		// Ids outside 1 to 29 keep hideBtn and the empty bar.
		default:
			break;
		}

	}
     /// <summary>
     /// Fill is count divided by AchievementLength, clamped to 1 with the count then shown as the
     /// limit. Example: count 7 with length "10" gives 0.7 and "7/10"; count 15 gives 1 and
     /// "10/10". A non-numeric length makes float.Parse throw.
     /// </summary>
     void refreshObj(int achievementId,string statisticKey)
     {
         // GetInt returns 0 for a missing key, so a statistic never recorded shows an empty bar.
         float currentNum = PlayerPrefs.GetInt(statisticKey);
         float limitNum = float.Parse(Singletons<AchievementManager>.Instance.GetItem(achievementId).AchievementLength);
         float fill = currentNum / limitNum;
         if (fill >= 1)
         {
             fill = 1;
             currentNum = limitNum;
         }
         Skill.fillAmount = fill;
         SpeedTxt.text = currentNum + "/" + Singletons<AchievementManager>.Instance.GetItem(achievementId).AchievementLength;

     }
     /// <summary>
     /// No count exists for marker ids, so the bar is the length divided by itself, which is 1 for
     /// a nonzero length, and the counter reads limit over limit.
     /// </summary>
     void refreshObj(int achievementId)
     {
         float limitNum = float.Parse(Singletons<AchievementManager>.Instance.GetItem(achievementId).AchievementLength);
         float fill = limitNum / limitNum;
         if (fill >= 1)
         {
             fill = 1;
         }
         Skill.fillAmount = fill;
         SpeedTxt.text = limitNum + "/" + Singletons<AchievementManager>.Instance.GetItem(achievementId).AchievementLength;

     }
     /// <summary>
     /// RefreshData.finish writes Finish_ach_&lt;id&gt; when the reward is claimed; only the key's
     /// presence is checked here, not its value.
     /// </summary>
     void refreshBtn(int achievementId)
     {
       Debug.Log((PlayerPrefs.HasKey("Finish_ach_" + achievementId)));
         if (PlayerPrefs.HasKey("Finish_ach_" + achievementId))
         {
             hideBtn.SetActive(false);
             showBtn.SetActive(false);
             finBtn.SetActive(true);
         }
         else
         {


             hideBtn.SetActive(false);
             showBtn.SetActive(true);
             finBtn.SetActive(false);
         }
     }
   
}
