/*
 * Jiggles a candy transform around its recorded local position for three seconds with growing
 * strength. StartRandomizePosition starts the shake. ResetCandyPosition stops it and restores the
 * position recorded in Start, which also hides this object.
 */
using UnityEngine;
using System.Collections;

public class CandyRandomPosition : MonoBehaviour {

	[SerializeField]
	private Transform 	_candy;
	private float 	 	shake_intensity;
	private float     	_shake_decay = 0.005f;
	private Vector3 	_originPosition;
	private Vector3 	_startShakePosition;
	private float 	 	_shakeTime;
	private IEnumerator _shake;
	
	private void Start()
	{
		// Records the position before deactivating; ResetCandyPosition returns to it.
		_originPosition = _startShakePosition = _candy.localPosition;
		gameObject.SetActive (false);
	}

	public void StartRandomizePosition()
	{
		_shake = Shake ();
		_shakeTime = Time.time;
		shake_intensity = 0;
		StartCoroutine (_shake);
	}

	private IEnumerator Shake()
	{
		// Runs until 3 seconds after the Time.time stored by StartRandomizePosition.
		while (_shakeTime + 3 > Time.time) {
			float Yval = Mathf.Lerp (_startShakePosition.y, _startShakePosition.y + Random.Range (-1f, 1f) * shake_intensity, Time.deltaTime * 100);
			float Xval = Mathf.Lerp (_startShakePosition.x, _startShakePosition.x + Random.Range (-1f, 1f) * shake_intensity, Time.deltaTime * 100);

			Vector3 newPos = new Vector3 (Xval, Yval, _startShakePosition.z);
			_candy.localPosition = Vector3.Lerp (_candy.localPosition, newPos, Time.deltaTime * 3);

			// Intensity grows by 0.1 per frame, so after 30 frames the random offset range is plus
			// or minus 3.
			shake_intensity += _shake_decay * 20;

			yield return null;

		}
	}

	public void ResetCandyPosition()
	{
		// Stops the coroutine stored by the last StartRandomizePosition.
		StopCoroutine (_shake);
		_candy.localPosition = _originPosition;
		_startShakePosition = _originPosition;
	}
}
