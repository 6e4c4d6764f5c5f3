/*
 * A trophy named _name that GameStateSingleton finds in prefs loses its image material; otherwise
 * the tick held as the first child is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrophyScript : MonoBehaviour
{
	[SerializeField]
	private string _name;

	private GameObject _tick;

	private Image _image;

	private void Awake()
	{
		_image = GetComponent<Image>();
		_tick = base.transform.GetChild(0).gameObject;
		if (GameStateSingleton.Instance.IsObstacleInPrefs(_name))
		{
			SetActiveTrophy();
		}
		else
		{
			SetInactiveTrophy();
		}
	}

	public void SetActiveTrophy()
	{
		_image.material = null;
	}

	public void SetInactiveTrophy()
	{
		_tick.SetActive(false);
	}
}
