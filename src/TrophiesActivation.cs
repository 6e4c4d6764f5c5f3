/*
 * Back plays a sound, then each frame grows LoaderVigniete toward scale 2 and loads the gameplay
 * scene once x passes 1.9, because the lerp never quite reaches 2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrophiesActivation : MonoBehaviour
{
	public RectTransform LoaderVigniete;

	public void Back()
	{
		SFXControllerScript.Instance.Play("play");
		StartCoroutine(ShowLoaderVigniete(0));
	}

	private IEnumerator ShowLoaderVigniete(int waitForLoad)
	{
		yield return new WaitForSeconds(waitForLoad);
		while (LoaderVigniete.localScale.x < 1.9f)
		{
			LoaderVigniete.localScale = Vector3.Lerp(LoaderVigniete.localScale, Vector3.one * 2f, Time.deltaTime * 4f);
			yield return null;
		}
		SceneManager.LoadScene("gameplay");
	}
}
