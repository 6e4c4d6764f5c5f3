/*
 * Runs a swipe-through tutorial over a row of panels, hidden in Awake and shown on
 * MagnetoScript.OnGameStart unless it was already seen. A left drag or a tap raises _counter and
 * slides every panel by _moveBy over _snapTime, while a right drag lowers it. Once _counter
 * reaches the panel count, the slide ends the tutorial by firing OnTutorialFinished and marking it
 * shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class TutorialScript : MonoBehaviour
{
	public delegate void TutorialHandler();

	public delegate void TutorialScreenHandler(int index);

	[SerializeField]
	private RectTransform[] _tutorialPanels;

	[SerializeField]
	private CanvasGroup _group;

	[SerializeField]
	private Animator _animator;

	private int _counter;

	[SerializeField]
	private float _snapTime = 1f;

	[SerializeField]
	private float _moveBy = 915f;

	[SerializeField]
	private float _tutorialEndDelay = 0.5f;

	private IEnumerator _snapCoroutine;

	private Vector2 _dragPos = Vector2.zero;

	/// <summary>
	/// Starting as empty delegates lets them be invoked with no null check when nobody subscribes.
	/// </summary>
	public static TutorialScreenHandler OnTutorialScreen = delegate
	{
	};

	public static TutorialHandler OnTutorialFinished = delegate
	{
	};

	private void Awake()
	{
		MagnetoScript.OnGameStart += InvokeTutorial;
		base.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		MagnetoScript.OnGameStart -= InvokeTutorial;
	}

	private void InvokeTutorial(MagnetoScript magneto)
	{
		if (GameStateSingleton.Instance.WasTutorialShowed)
		{
			base.gameObject.SetActive(false);
			return;
		}
		base.gameObject.SetActive(true);
		_animator.SetTrigger("show");
	}

	public void SwipeScreen(bool left)
	{
		// Example: with 3 panels, the swipe that raises _counter to 3 is the final one.
		if (_counter >= _tutorialPanels.Length)
		{
			// A running snap is stopped first, so the new one starts from wherever the panels were
			// left.
			if (_snapCoroutine != null)
			{
				StopCoroutine(_snapCoroutine);
			}
			_snapCoroutine = SnapCoroutine(left, isEnd: true);
			StartCoroutine(_snapCoroutine);
		}
		else
		{
			if (_snapCoroutine != null)
			{
				StopCoroutine(_snapCoroutine);
			}
			_snapCoroutine = SnapCoroutine(left, isEnd: false);
			StartCoroutine(_snapCoroutine);
		}
	}

	private IEnumerator SnapCoroutine(bool left, bool isEnd)
	{
		float t = 0f;
		List<float> positionsFrom = new List<float>();
		List<float> positionsTo = new List<float>();
		for (int i = 0; i < _tutorialPanels.Length; i++)
		{
			positionsFrom.Add(_tutorialPanels[i].anchoredPosition.x);
			positionsTo.Add(left ? (_tutorialPanels[i].anchoredPosition.x - _moveBy) : (_tutorialPanels[i].anchoredPosition.x + _moveBy));
		}
		// t is clamped to _snapTime, so the loop ends on the frame it lands on it exactly. With
		// _moveBy 915, a panel at 0 moving left is at -457.5 halfway.
		while (t != _snapTime)
		{
			yield return null;
			t = Mathf.Clamp(t + Time.smoothDeltaTime, 0f, _snapTime);
			float v = t / _snapTime;
			for (int j = 0; j < _tutorialPanels.Length; j++)
			{
				_tutorialPanels[j].anchoredPosition = new Vector2(Mathf.Lerp(positionsFrom[j], positionsTo[j], v), _tutorialPanels[j].anchoredPosition.y);
			}
		}
		if (isEnd)
		{
			_animator.SetTrigger("show");
			OnTutorialFinished();
			GameStateSingleton.Instance.WasTutorialShowed = true;
			SFXControllerScript.Instance.DisableHighPass();
			yield return new WaitForSeconds(_tutorialEndDelay);
		}
		else
		{
			OnTutorialScreen(_counter);
		}
	}

	public void OnDragStart(BaseEventData eventData)
	{
		PointerEventData pointerEventData = eventData as PointerEventData;
		if (pointerEventData != null)
		{
			_dragPos = pointerEventData.position;
		}
	}

	public void OnDragEnd(BaseEventData eventData)
	{
		PointerEventData pointerEventData = eventData as PointerEventData;
		if (pointerEventData != null)
		{
			// A negative x difference means the pointer moved left, which advances.
			if ((pointerEventData.position - _dragPos).x < 0f)
			{
				_counter++;
				SwipeScreen(left: true);
				StartCoroutine(SetDragZero());
			}
			else
			{
				_counter--;
				// Going back from the first screen is ignored and the counter stays at zero; the drag
				// is still cleared, or later taps would be skipped.
				if (_counter < 0)
				{
					_counter = 0;
					StartCoroutine(SetDragZero());
					return;
				}
				SwipeScreen(left: false);
				StartCoroutine(SetDragZero());
			}
		}
	}

	private IEnumerator SetDragZero()
	{
		yield return null;
		_dragPos = Vector2.zero;
	}

	public void OnTap()
	{
		SFXControllerScript.Instance.Play("play");
		// SetDragZero clears the drag position only a frame after a drag ends, so a tap handled
		// before then sees a nonzero position and does not advance a second time.
		if (_dragPos == Vector2.zero)
		{
			_counter++;
			SwipeScreen(left: true);
		}
	}
}
