using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RefreshData : AbsBehaviour<RefreshData>
{
	[SerializeField]
	private GameObject obj;
	// Use this for initialization
	void Start () {
		// Without a container assigned, no claim buttons are wired.
		if (obj == null) {
			return;		
		}
		foreach (Transform item in obj.transform) {
			// The buttons are bound once on Start, only to children present at that moment.
			UnityFind.FindTheChildNode (item.gameObject, "ShowBtn").GetComponent<Button> ().onClick.AddListener (btnClick);
			UnityFind.FindTheChildNode (item.gameObject, "HideBtn").GetComponent<Button> ().onClick.AddListener (Test);
		}
	}
	public void Test(){
		Transform obj = EventSystem.current.currentSelectedGameObject.transform.parent;
		Debug.Log ("测试"+obj.name);
	}
	public void  btnClick()
	{
		// The clicked button's parent is the cell, whose name was set to the achievement number.
		Transform obj = EventSystem.current.currentSelectedGameObject.transform.parent;
		int num = Singletons<AchievementManager>.Instance.GetItem (int.Parse(obj.name)).AwardNumber;
		// Award number 0 gives the fox avatar, 1 the ladybug, and any other value is a gold
		// amount.
		if (num == 0) {
			Debug.Log ("获得狐狸球");
			UnityFind.FindTheChildNode (obj.gameObject, "ShowBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (obj.gameObject, "HideBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (obj.gameObject, "FinBtn").gameObject.SetActive(true);
			// The claim is stored before the avatar is granted, which differs from the gold
			// branch.
			finish (int.Parse(obj.name));
			GameStateSingleton.Instance.BuyAvatar("fox");
		} else if(num==1) {
			Debug.Log ("获得瓢虫球");
			UnityFind.FindTheChildNode (obj.gameObject, "ShowBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (obj.gameObject, "HideBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (obj.gameObject, "FinBtn").gameObject.SetActive(true);
			finish (int.Parse(obj.name));
			GameStateSingleton.Instance.BuyAvatar("ladybug");
		}
		else{
			Debug.Log("获得金币奖励");
			UnityFind.FindTheChildNode (obj.gameObject, "ShowBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (obj.gameObject, "HideBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (obj.gameObject, "FinBtn").gameObject.SetActive(true);
			SaveAchieventData.Instance.statistcsRewardGold(num);
			finish (int.Parse(obj.name));
		}
		Debug.Log (obj.name + "奖励数量" + num);
		// The finish list is read again after the claim, before the badge is decided.
		SaveAchieventData.Instance.getFinishtypes ();
		// The badge on the task image stays visible while getFinishtype still reports true.
		if (!SaveAchieventData.Instance.getFinishtype()) {
			Task.task.ach_Image.SetActive (false);
		} else {
			Task.task.ach_Image.SetActive (true);
		}
	}
	//储存完成成就任务
	public void finish(int x)
	{
		Debug.Log (x);
		// Each claimed achievement gets "Finish_ach_" plus its number, holding that number;
		// numbers outside 1 to 29 are not stored.
		switch (x) {
		case 1:
			PlayerPrefs.SetInt("Finish_ach_1",x);
			break;
		case 2:
			PlayerPrefs.SetInt("Finish_ach_2",x);
			break;
		case 3:
			PlayerPrefs.SetInt("Finish_ach_3",x);
			break;
		case 4:
			PlayerPrefs.SetInt("Finish_ach_4",x);
			break;
		case 5:
			PlayerPrefs.SetInt("Finish_ach_5",x);
			break;
		case 6:
			PlayerPrefs.SetInt("Finish_ach_6",x);
			break;
		case 7:
			PlayerPrefs.SetInt("Finish_ach_7",x);
			break;
		case 8:
			PlayerPrefs.SetInt("Finish_ach_8",x);
			break;
		case 9:
			PlayerPrefs.SetInt("Finish_ach_9",x);
			break;
		case 10:
			PlayerPrefs.SetInt("Finish_ach_10",x);
			break;
		case 11:
			PlayerPrefs.SetInt("Finish_ach_11",x);
			break;
		case 12:
			PlayerPrefs.SetInt("Finish_ach_12",x);
			break;
		case 13:
			PlayerPrefs.SetInt("Finish_ach_13",x);
			break;
		case 14:
			PlayerPrefs.SetInt("Finish_ach_14",x);
			break;
		case 15:
			PlayerPrefs.SetInt("Finish_ach_15",x);
			break;
		case 16:
			PlayerPrefs.SetInt("Finish_ach_16",x);
			break;
		case 17:
			PlayerPrefs.SetInt("Finish_ach_17",x);
			break;
		case 18:
			PlayerPrefs.SetInt("Finish_ach_18",x);
			break;
		case 19:
			PlayerPrefs.SetInt("Finish_ach_19",x);
			break;
		case 20:
			PlayerPrefs.SetInt("Finish_ach_20",x);
			break;
		case 21:
			PlayerPrefs.SetInt("Finish_ach_21",x);
			break;
		case 22:
			PlayerPrefs.SetInt("Finish_ach_22",x);
			break;
		case 23:
			PlayerPrefs.SetInt("Finish_ach_23",x);
			break;
		case 24:
			PlayerPrefs.SetInt("Finish_ach_24",x);
			break;
		case 25:
			PlayerPrefs.SetInt("Finish_ach_25",x);
			break;
		case 26:
			PlayerPrefs.SetInt("Finish_ach_26",x);
			break;
		case 27:
			PlayerPrefs.SetInt("Finish_ach_27",x);
			break;
		case 28:
			PlayerPrefs.SetInt("Finish_ach_28",x);
			break;
		case 29:
			PlayerPrefs.SetInt("Finish_ach_29",x);
			break;
		default:
			break;
		}
	}
}
