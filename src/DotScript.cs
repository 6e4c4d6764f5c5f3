/*
 * One tutorial page dot. It is full white when the tutorial's screen index equals its _index, 30%
 * opaque otherwise, and hidden when the tutorial finishes. Awake selects screen 0, so the first
 * dot starts highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

public class DotScript : MonoBehaviour
{
	[SerializeField]
	private int			_index = 0;
	[SerializeField]
	private Image		_image = null;

	#region MonoBehaviour

	private void Awake()
	{
		TutorialScript.OnTutorialFinished += Hide;
		TutorialScript.OnTutorialScreen += Select;

		Select(0);
	}

	private void OnDestroy()
	{
		TutorialScript.OnTutorialFinished -= Hide;
		TutorialScript.OnTutorialScreen -= Select;
	}

	#endregion

	private void Hide()
	{
		gameObject.SetActive(false);
	}

	private void Select(int index)
	{
		if (index == _index)
		{
			_image.color = Color.white;
		} else
		{
			_image.color = new Color(1f, 1f, 1f, 0.3f);
		}
	}
}
