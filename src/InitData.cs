/*
 * Fills the scroll list with SaveAchieventData's finish types when Start runs and again on
 * refresh(), and keeps the latest instance in a static field.
 */
using UnityEngine;

public class InitData : MonoBehaviour {
	public ScrollableAreaController scrollController;
	public static InitData initdata;
	// Use this for initialization
	void Start () {
		Debug.Log ("dd");
		initdata = this;
		scrollController.InitializeWithData (AbsBehaviour<SaveAchieventData>.Instance.getFinishtypes());
	
	}
	
	public void refresh(){
		scrollController.InitializeWithData (AbsBehaviour<SaveAchieventData>.Instance.getFinishtypes());
	}
}
