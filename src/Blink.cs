/*
 * Makes a UI Text flash by switching its colour between clear and white every 0.2 seconds while
 * the object is enabled.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Blink : MonoBehaviour
{
	private Text _text;

	private IEnumerator _blinkCoroutine;

	#region MonoBehaviour

	private void Awake()
	{
		_text = GetComponent<Text>();
	}

	/// <summary>
	/// Each enable starts a fresh coroutine, and OnDisable stops the stored one.
	/// </summary>
	private void OnEnable()
	{
		_blinkCoroutine = BlinkMe();
		StartCoroutine(_blinkCoroutine);
	}

	private void OnDisable()
	{
		if (_blinkCoroutine != null)
		{
			StopCoroutine(_blinkCoroutine);
		}
	}

	#endregion

	private IEnumerator BlinkMe()
	{
		while (true)
		{
			print("color change");
			// Any nonzero alpha counts as visible, so a visible text goes clear first.
			if (_text.color.a > 0)
			{
				_text.color = Color.clear;
			} else
			{
				_text.color = Color.white;
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
}
