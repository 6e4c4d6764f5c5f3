using UnityEngine;
using System.Collections;

/// <summary>
/// Camera movement script causing animations on turns, magneto actions and more.
/// </summary>
public class CameraScript : MonoBehaviour
{
	/// <summary>Time in seconds turn animation will last</summary>
	[SerializeField]
	private float _turnTime = 4.0f;
	/// <summary>Time in seconds shake animation is lasting</summary>
	[SerializeField]
	private float _shakeTime = 1.0f;
	/// <summary>Designer sets camera that will be rotating with turns</summary>
	[SerializeField]
	private Transform _follow;
	/// <summary>Max shaking value</summary>
	[SerializeField]
	private float _maxShakeValue = 1.0f;
	/// <summary>Value camera will be shifted right or left while gameplay</summary>
	[SerializeField]
	private float _maxOffset = 20.0f;
	/// <summary>Time screen is still after Ad and game continue</summary>
	[SerializeField]
	private float _startOffsetAfter = 5.0f;
	/// <summary>Time needed for camera offset to reach max value</summary>
	[SerializeField]
	private float _offsetTime = 5.0f;
	/// <summary>Focus point offset relative to <cref ="CameraScript._follow"/></summary>
	[SerializeField]
	private	Vector2[] _focusOffsets;
	/// <summary>Position point offset relative to <cref ="CameraScript._follow"/></summary>
	[SerializeField]
	private	Vector2[] _positionOffsets;

	/// <summary>Movement direction</summary>
	private BlockDirection _movementDirection;
	/// <summary>Camera focus point</summary>
	private Vector3 _focusPoint;
	/// <summary>Camera position point</summary>
	private Vector3 _positionPoint;
	/// <summary>Focus point cache updated after every turn</summary>
	private Vector3 _cachedFocus;
	/// <summary>Height cache</summary>
	private float _cachedHeight;
	/// <summary>Is Camera lerping on turns</summary>
	private bool _isLerping;
	/// <summary>Turn coroutine saved locally not to cause conflicts</summary>
	private IEnumerator _turnCoroutine;
	/// <summary>Shaking coroutine saved locally not to cause conflicts</summary>
	private IEnumerator _shakeCoroutine;
	/// <summary>Is Speedo active </summary>
	private bool _isSpeedo;
	/// <summary>Shake vector which is added to position vector while shaking for camera shake animation</summary>
	private Vector3 _shakeVector = Vector3.zero;
	/// <summary>Offset value used by lerp method</summary>
	private float _offset;
	/// <summary>Offset coroutine saved locally </summary>
	private IEnumerator _offsetCoroutine;
	/// <summary>Inverse Offset coroutine saved locally </summary>
	private IEnumerator _inverseOffsetCoroutine;

	/// <summary>
	/// Raised once the offset coroutine has run its full ramp; the empty default lambda lets it be
	/// invoked with no subscribers without a null check.
	/// </summary>
	public static CameraHandler OnOffsetReached = () => { };
	#region Monobehaviour methods
	/// <summary>
	/// Short init and register to events calls.
	/// </summary>
	private void Awake ()
	{
		Application.targetFrameRate = 60;
		// Every subscription here must be mirrored in OnDestroy, because these events are static
		// and would otherwise keep calling into a destroyed camera.
		DirectionBlockScript.OnDirectionBlockEntered += CameraDirectionChanged;
		MagnetoScript.OnPreStart += Reset;
		SmallContinueScript.OnPayCoinsToContinue += Offset;
		AdScript.OnWatchAdToContinue += Offset;
		MagnetoScript.OnGameOver += OnObstacleHit;
		MagnetoScript.OnShieldHit += ShieldHit;
		MagnetoScript.OnObstacleGlued += Offset;
		SpeedoScript.OnSpeedoStart += SpeedCam;
		SpeedoScript.OnSpeedoEnd += StopSpeedCam;
		TutorialScript.OnTutorialFinished += StartCamera;
		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
		_cachedFocus = Vector3.zero;
		_cachedHeight = transform.position.y;
	}
	private void OnDestroy()
	{
		DirectionBlockScript.OnDirectionBlockEntered -= CameraDirectionChanged;
		MagnetoScript.OnPreStart -= Reset;
		SmallContinueScript.OnPayCoinsToContinue -= Offset;
		AdScript.OnWatchAdToContinue -= Offset;
		MagnetoScript.OnGameOver -= OnObstacleHit;
		MagnetoScript.OnShieldHit -= ShieldHit;
		MagnetoScript.OnObstacleGlued -= Offset;
		SpeedoScript.OnSpeedoStart -= SpeedCam;
		SpeedoScript.OnSpeedoEnd -= StopSpeedCam;
		TutorialScript.OnTutorialFinished -= StartCamera;
	}	

	/// <summary>
	/// Runs in two phases: for _startOffsetAfter seconds the inverse coroutine drains any existing
	/// offset, then the offset ramps from 0 to _maxOffset over _offsetTime.
	/// </summary>
	IEnumerator OffsetCoroutine()
	{
		if (_inverseOffsetCoroutine != null) StopCoroutine(_inverseOffsetCoroutine);
		_inverseOffsetCoroutine = InverseOffsetCoroutine();
		StartCoroutine(_inverseOffsetCoroutine);

		yield return new WaitForSeconds(_startOffsetAfter);

		// The drain has to be stopped before the ramp starts, or both would write _offset every
		// frame and fight each other.
		if (_inverseOffsetCoroutine != null) StopCoroutine(_inverseOffsetCoroutine);
		
		float t = 0.0f;
		// Exact float comparison ends the loop only because the clamp below pins t to _offsetTime
		// exactly; if _offsetTime is zero the loop never runs.
		while (t != _offsetTime)
		{
			yield return null;
			t = Mathf.Clamp(t + Time.smoothDeltaTime, 0.0f, _offsetTime);
			// With _maxOffset 20 and _offsetTime 5, after 2.5 s the offset is 10.
			_offset = Mathf.Lerp(0.0f, _maxOffset, t / _offsetTime);
		}

		OnOffsetReached();
	}

	/// <summary>
	/// Never ends by itself; OffsetCoroutine stops it, as do a new OffsetCoroutine run replacing it
	/// and a game over.
	/// </summary>
	IEnumerator InverseOffsetCoroutine()
	{
		while (true)
		{
			yield return null;
			// Drains _maxOffset per second, so a full offset is gone within one second.
			_offset = Mathf.Clamp(_offset - (_maxOffset * Time.smoothDeltaTime), 0.0f, _maxOffset);
		}
	}

	void Offset()
	{
		_offset = 0.0f;
	}

	void StartCamera()
	{
		if (_offsetCoroutine != null) StopCoroutine(_offsetCoroutine);
		_offsetCoroutine = OffsetCoroutine();
		StartCoroutine(_offsetCoroutine);
	}

	/// <summary>
	/// The parameters are ignored; the signature only exists to match the OnObstacleGlued event.
	/// </summary>
	void Offset(MagnetoScript magneto, AObstacleScript obstacle, float timer)
	{
		if (_offsetCoroutine != null) StopCoroutine(_offsetCoroutine);
		_offsetCoroutine = OffsetCoroutine();
		StartCoroutine(_offsetCoroutine);
	}

	/// <summary>Event call method starting initial movement while gameplay is starting.</summary>
	private void Reset(MagnetoScript magneto)
	{
		// The coroutine is started before the fields are reset, but it does not touch them until
		// the next frame, so this order has no effect on it.
		StartCoroutine(InitMoveCoroutine());
		_isSpeedo = false;
		_isLerping = false;
		_shakeVector = Vector3.zero;
		_cachedFocus =  Vector3.zero;
		_movementDirection = BlockDirection.UP;
	}

	/// <summary>
	/// Starts the camera a full _maxOffset ahead and pulls it back at _maxOffset per second, so it
	/// returns in about one second whatever _maxOffset is.
	/// </summary>
	IEnumerator InitMoveCoroutine()
	{
		_offset = _maxOffset;
		while (_offset != 0.0f)
		{
			yield return null;
			_offset = Mathf.Clamp(_offset - (_maxOffset * Time.smoothDeltaTime), 0.0f, _maxOffset);
		}
	}
	/// <summary>Event call from direction block change direction methods.</summary>
	/// <param name="block">Block entered value used for determining camera position </param>
	private void CameraDirectionChanged(DirectionBlockScript block)
	{
		_movementDirection = block.Direction;
		// The block position becomes the fixed lateral axis: its x while going up, its z while
		// going left or right.
		_cachedFocus = block.transform.position;
		if (_turnCoroutine != null) StopCoroutine(_turnCoroutine);
		_turnCoroutine = TurnCoroutine ();
		StartCoroutine(_turnCoroutine);
	}
	/// <summary>Event call method starting shake animation with default value </summary>
	private void OnObstacleHit(MagnetoScript magneto)
	{
		// Stopping the offset ramp and its drain freezes _offset at its current value for the
		// game-over view.
		if (_offsetCoroutine != null) StopCoroutine(_offsetCoroutine);
		if (_inverseOffsetCoroutine != null) StopCoroutine(_inverseOffsetCoroutine);
		Shake();
	}
	/// <summary>Event call method starting shake animation with default value </summary>
	private void ShieldHit(MagnetoScript magneto)
	{
		Shake ();
	}
	/// <summary>Event call method starting shake animation with SpeedoTime value </summary>
	private void SpeedCam(SpeedoScript speedo)
	{
		Shake (speedo.SpeedoTime);
		_isSpeedo = true;
	}
	/// <summary>Event call method stops shake animation even if shake coroutine is not done</summary>
	private void StopSpeedCam(SpeedoScript speedo)
	{
		InterruptShake ();
		_isSpeedo = false;
	}
	/// <summary>
	/// Sets camera's focus point which is passed into transform.LookAt() method
	/// </summary>
	private void SetFocusPoint()
	{
		// While a turn is animating, TurnCoroutine owns both points, and writing them here too
		// would undo the turn interpolation.
		if (_isLerping) 
		{
			return;
		}
		if (_movementDirection == BlockDirection.UP)
		{
			_focusPoint.x = (_follow.right * _focusOffsets[0].x).x + _cachedFocus.x;
			// Going up, the offset adds to z; going left it subtracts from x, and going right it
			// adds to x, so the camera always drifts in the direction of travel.
			_focusPoint.z = (_follow.forward * _focusOffsets[0].y).z + _follow.position.z + _offset;
			return;
		}
		else if(_movementDirection == BlockDirection.LEFT)
		{
			_focusPoint.x = (_follow.right * _focusOffsets[1].x).x + _follow.position.x - _offset;
			// On the sideways branches, z takes the x component of _follow.right; the array also
			// needs at least three entries, indexed 0 up, 1 left, 2 right.
			_focusPoint.z = (_follow.right * _focusOffsets[1].y).x + _cachedFocus.z;
			return;
		}
		else
		{
			_focusPoint.x = (_follow.right * _focusOffsets[2].x).x + _follow.position.x + _offset;
			_focusPoint.z = (_follow.right * _focusOffsets[2].y).x + _cachedFocus.z;
			return;
		}
	}
	/// <summary>Sets camera's position point</summary>
	private void SetPositionPoint()
	{
		if (_isLerping) 
		{
			return;
		}
		if (_movementDirection == BlockDirection.UP)
		{
			// In _positionOffsets, y is the sideways term and x is the forward term, the reverse
			// of _focusOffsets.
			_positionPoint.x = (_follow.right * _positionOffsets[0].y).x +  _cachedFocus.x;
			_positionPoint.z = (_follow.forward * _positionOffsets[0].x).z + _follow.position.z + _offset;
			// Height is fixed to the value read in Awake, so turns and offsets never change the
			// camera's altitude.
			_positionPoint.y = _cachedHeight;
			return;
		}
		else if(_movementDirection == BlockDirection.LEFT)
		{
			_positionPoint.x = (_follow.right * _positionOffsets[1].y).x + _follow.position.x - _offset;
			_positionPoint.z = (_follow.forward * _positionOffsets[1].x).z + _cachedFocus.z;
			_positionPoint.y = _cachedHeight;
			return;
		}
		else
		{
			_positionPoint.x = (_follow.right * _positionOffsets[2].y).x + _follow.position.x + _offset;
			_positionPoint.z = (_follow.forward * _positionOffsets[2].x).z + _cachedFocus.z;
			_positionPoint.y = _cachedHeight;
			return;
		}
	}
	/// <summary>
	/// Turn corutine for cam rotation. Alway sets Vector3.lerp by _focusPoint to make sure no lerp 
	/// will appear in the middle of this coroutine.
	/// </summary>
	IEnumerator TurnCoroutine()
	{
		_isLerping = true;
		Vector3 focusTo = Vector3.zero;
		Vector3 positionTo = Vector3.zero;
		// Targets are recomputed every frame because _follow keeps moving during the turn.
		positionTo.y = _cachedHeight;
		float t = 0.0f;
		float time = _turnTime;
		if (_isSpeedo)
		{
			// With Speedo active, a turn lasts half as long: the default 4 s becomes 2 s.
			time *= 0.5f;
		}
		while (t != time)
		{
			if (_movementDirection == BlockDirection.UP)
			{
				focusTo.x = (_follow.right * _focusOffsets[0].x).x + _cachedFocus.x;
				focusTo.z = (_follow.forward * _focusOffsets[0].y).z + _follow.position.z + _offset;
				positionTo.x = (_follow.right * _positionOffsets[0].y).x +  _cachedFocus.x;
				positionTo.z = (_follow.forward * _positionOffsets[0].x).z + _follow.position.z + _offset;
			}
			else if(_movementDirection == BlockDirection.LEFT)
			{
				focusTo.x = (_follow.right * _focusOffsets[1].x).x + _follow.position.x - _offset;
				focusTo.z = (_follow.right * _focusOffsets[1].y).x + _cachedFocus.z;
				positionTo.x = (_follow.right * _positionOffsets[1].y).x + _follow.position.x - _offset;
				positionTo.z = (_follow.forward * _positionOffsets[1].x).z + _cachedFocus.z;
			}
			else
			{
				focusTo.x = (_follow.right * _focusOffsets[2].x).x + _follow.position.x + _offset;
				focusTo.z = (_follow.right * _focusOffsets[2].y).x + _cachedFocus.z;
				positionTo.x = (_follow.right * _positionOffsets[2].y).x + _follow.position.x + _offset;
				positionTo.z = (_follow.forward * _positionOffsets[2].x).z + _cachedFocus.z;
			}
			yield return null;
			t =  Mathf.Clamp(t + Time.smoothDeltaTime, 0.0f, time);
			// The focus uses raw t, not t/time, as the factor, so it reaches its target after one
			// second even when the position takes the whole turn time.
			_focusPoint = Vector3.Lerp(_focusPoint, focusTo, t);
			_positionPoint = Vector3.Lerp(_positionPoint, positionTo, t / time);
		}
		_isLerping = false;
	}
	/// <summary>Cam shake coroutine</summary>
	/// <param name="shakeTime">Shaking time</param>
	IEnumerator ShakeCoroutine(float shakeTime)
	{
		float elapsed = 0.0f;
		while (elapsed < shakeTime)
		{
			elapsed += Time.smoothDeltaTime;	
			float percentComplete = elapsed / shakeTime;         
			// The amplitude stays full for the first 75% of the shake, then falls linearly to
			// zero; at 87.5% it is half.
			float damper = 1.0f - Mathf.Clamp (4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
			float x = Random.value * 2.0f - 1.0f;
			float z = Random.value * 2.0f - 1.0f;
			x *= _maxShakeValue * damper;
			z *= _maxShakeValue * damper;
			_shakeVector.x = x;
			_shakeVector.z = z;
			yield return null;
		}
		// Resetting to zero matters because LateUpdate uses a zero shake vector to decide between
		// smoothing and snapping.
		_shakeVector = Vector3.zero;
	}
	/// <summary>Shaking cam method</summary>
	public void Shake()
	{
		Shake (_shakeTime);
	}
	/// <summary>Shaking cam method</summary>
	/// <param name="time">Length of shaking in seconds</param>
	public void Shake(float time)
	{
		if (_shakeCoroutine != null) StopCoroutine(_shakeCoroutine);
		_shakeCoroutine = ShakeCoroutine (time);
		StartCoroutine (_shakeCoroutine); 
	}
	/// <summary>Method for interrupting shaking </summary>
	public void InterruptShake()
	{
		if (_shakeCoroutine != null) StopCoroutine(_shakeCoroutine);
		_shakeVector = Vector3.zero;
	}
	/// <summary>
	/// Unity LateUpdate method. Sets camera position and directions to update every frame
	/// </summary>
	private void LateUpdate()
	{
		// This is the focus from the previous frame, captured before the update so the look target
		// can be smoothed from it.
		Vector3 tempFocus = _focusPoint;
		SetFocusPoint();
		SetPositionPoint();
		if (_shakeVector == Vector3.zero)
		{
			// The fixed 0.048 factor per frame makes the follow speed depend on frame rate, which
			// is why Awake pins it to 60.
			transform.position = Vector3.Lerp(transform.position, _positionPoint, 0.048f);
			transform.LookAt(Vector3.Lerp(tempFocus, _focusPoint, 0.048f));
		}
		else
		{
			// While shaking, smoothing is skipped and the camera snaps to the point plus the shake
			// vector, so when shaking stops it resumes from the unshaken point.
			transform.position = _positionPoint + _shakeVector;
			transform.LookAt(_focusPoint + _shakeVector);
		}
		if (Input.GetKeyUp (KeyCode.Delete))
		{
			print ("Player Prefs cleared");
			// Delete wipes every PlayerPrefs key, not only the keys used by this game.
			PlayerPrefs.DeleteAll ();
		}
	}
	#endregion
	/// <summary>
	/// Delegate used for triggering camera actions from out class 
	/// </summary>
	public delegate void CameraHandler();
}
