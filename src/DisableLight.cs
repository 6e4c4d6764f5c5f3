/*
 * Deactivates its own game object half a second after DisableMe is called.
 */
using UnityEngine;
using System.Collections;

public class DisableLight : MonoBehaviour {

	public void DisableMe(){
		StartCoroutine (DisableCoroutine());
	}

	private IEnumerator DisableCoroutine(){
		yield return new WaitForSeconds(0.5f);
		transform.gameObject.SetActive(false);
	}

}
