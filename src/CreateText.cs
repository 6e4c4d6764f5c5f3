/*
 * Spawns the MoveTxt prefab from Resources under the object tagged Can, copying its layer and
 * resetting local scale, position and rotation so it sits centred.
 */
using UnityEngine;

public class CreateText : AbsBehaviour<CreateText> {

	// Use this for initialization
	void Awake () {
	
	}
	public void CreateTxt()
	{
		GameObject obj = Instantiate(Resources.Load("MoveTxt")) as GameObject;
		GameObject canvas=GameObject.FindGameObjectWithTag ("Can");
		obj.layer = canvas.layer;
		obj.transform.SetParent (canvas.transform);
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation=Quaternion.Euler(0,0,0);
	}
}
