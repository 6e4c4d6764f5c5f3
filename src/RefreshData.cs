/*
 * Handles the achievement list's claim buttons. Start adds listeners to each child cell of obj:
 * ShowBtn claims through btnClick, while HideBtn only logs the cell name. btnClick finds the cell
 * as the pressed button's parent and reads the id from the cell's name. It then grants an avatar
 * or gold by AwardNumber, switches the cell to its claimed button and records Finish_ach_<id>,
 * which Realization reads to show the claimed state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RefreshData : AbsBehaviour<RefreshData>
{
	[SerializeField]
	private GameObject obj;
	// Use this for initialization
	void Start () {
		// Only children present when Start runs get listeners.
		if (obj == null) {
			return;		
		}
		foreach (Transform item in obj.transform) {
			UnityFind.FindTheChildNode (item.gameObject, "ShowBtn").GetComponent<Button> ().onClick.AddListener (btnClick);
			UnityFind.FindTheChildNode (item.gameObject, "HideBtn").GetComponent<Button> ().onClick.AddListener (Test);
		}
	}
	public void Test(){
		Transform cell = EventSystem.current.currentSelectedGameObject.transform.parent;
		Debug.Log ("测试"+cell.name);
	}
	public void  btnClick()
	{
		// The selected object is the clicked button, and its parent is the cell that Realization
		// named after the achievement id; int.Parse throws if that name is not a number.
		Transform cell = EventSystem.current.currentSelectedGameObject.transform.parent;
		int awardNumber = Singletons<AchievementManager>.Instance.GetItem (int.Parse(cell.name)).AwardNumber;
		// AwardNumber 0 unlocks the fox avatar and 1 the ladybug avatar; any other value, such as
		// 50, is passed to statistcsRewardGold as the amount.
		if (awardNumber == 0) {
			Debug.Log ("获得狐狸球");
			UnityFind.FindTheChildNode (cell.gameObject, "ShowBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (cell.gameObject, "HideBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (cell.gameObject, "FinBtn").gameObject.SetActive(true);
			finish (int.Parse(cell.name));
			GameStateSingleton.Instance.BuyAvatar("fox");
		} else if(awardNumber==1) {
			Debug.Log ("获得瓢虫球");
			UnityFind.FindTheChildNode (cell.gameObject, "ShowBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (cell.gameObject, "HideBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (cell.gameObject, "FinBtn").gameObject.SetActive(true);
			finish (int.Parse(cell.name));
			GameStateSingleton.Instance.BuyAvatar("ladybug");
		}
		else{
			Debug.Log("获得金币奖励");
			UnityFind.FindTheChildNode (cell.gameObject, "ShowBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (cell.gameObject, "HideBtn").gameObject.SetActive(false);
			UnityFind.FindTheChildNode (cell.gameObject, "FinBtn").gameObject.SetActive(true);
			SaveAchieventData.Instance.statistcsRewardGold(awardNumber);
			finish (int.Parse(cell.name));
		}
		Debug.Log (cell.name + "奖励数量" + awardNumber);
		// This return value is discarded; ach_Image is then shown only when getFinishtype returns
		// true.
		SaveAchieventData.Instance.getFinishtypes ();
		if (!SaveAchieventData.Instance.getFinishtype()) {
			Task.task.ach_Image.SetActive (false);
		} else {
			Task.task.ach_Image.SetActive (true);
		}
	}
	//储存完成成就任务
	public void finish(int id)
	{
		Debug.Log (id);
		// Ids 1 to 29 are stored under Finish_ach_<id> with the id as value; any other id writes
		// nothing.
		switch (id) {
		case 1:
			PlayerPrefs.SetInt("Finish_ach_1",id);
			break;
		case 2:
			PlayerPrefs.SetInt("Finish_ach_2",id);
			break;
		case 3:
			PlayerPrefs.SetInt("Finish_ach_3",id);
			break;
		case 4:
			PlayerPrefs.SetInt("Finish_ach_4",id);
			break;
		case 5:
			PlayerPrefs.SetInt("Finish_ach_5",id);
			break;
		case 6:
			PlayerPrefs.SetInt("Finish_ach_6",id);
			break;
		case 7:
			PlayerPrefs.SetInt("Finish_ach_7",id);
			break;
		case 8:
			PlayerPrefs.SetInt("Finish_ach_8",id);
			break;
		case 9:
			PlayerPrefs.SetInt("Finish_ach_9",id);
			break;
		case 10:
			PlayerPrefs.SetInt("Finish_ach_10",id);
			break;
		case 11:
			PlayerPrefs.SetInt("Finish_ach_11",id);
			break;
		case 12:
			PlayerPrefs.SetInt("Finish_ach_12",id);
			break;
		case 13:
			PlayerPrefs.SetInt("Finish_ach_13",id);
			break;
		case 14:
			PlayerPrefs.SetInt("Finish_ach_14",id);
			break;
		case 15:
			PlayerPrefs.SetInt("Finish_ach_15",id);
			break;
		case 16:
			PlayerPrefs.SetInt("Finish_ach_16",id);
			break;
		case 17:
			PlayerPrefs.SetInt("Finish_ach_17",id);
			break;
		case 18:
			PlayerPrefs.SetInt("Finish_ach_18",id);
			break;
		case 19:
			PlayerPrefs.SetInt("Finish_ach_19",id);
			break;
		case 20:
			PlayerPrefs.SetInt("Finish_ach_20",id);
			break;
		case 21:
			PlayerPrefs.SetInt("Finish_ach_21",id);
			break;
		case 22:
			PlayerPrefs.SetInt("Finish_ach_22",id);
			break;
		case 23:
			PlayerPrefs.SetInt("Finish_ach_23",id);
			break;
		case 24:
			PlayerPrefs.SetInt("Finish_ach_24",id);
			break;
		case 25:
			PlayerPrefs.SetInt("Finish_ach_25",id);
			break;
		case 26:
			PlayerPrefs.SetInt("Finish_ach_26",id);
			break;
		case 27:
			PlayerPrefs.SetInt("Finish_ach_27",id);
			break;
		case 28:
			PlayerPrefs.SetInt("Finish_ach_28",id);
			break;
		case 29:
			PlayerPrefs.SetInt("Finish_ach_29",id);
			break;
		default:
			break;
		}
	}
}
