using UnityEngine;
using System.Collections;

public class DesTxt : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine (des());	
	}
	IEnumerator des(){
		// Each popup removes itself three seconds after it starts.
		yield return new WaitForSeconds (3f);
		Destroy (gameObject);

	}
	// Update is called once per frame
	void Update () {
	
	}
}
