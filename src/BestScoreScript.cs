/*
 * Tracks how far the player's magneto has travelled along a path of straight segments and places a
 * marker where the stored best distance would be reached. Static events drive it: a pre-start
 * reset clears state, game start supplies the magneto, the end of the tutorial places the first
 * marker, each triggered direction block opens a new segment, and each respawned block may move
 * the marker onto the next segment. While enabled, Update writes the running distance into the
 * shared game state as finished segments plus progress along the current one. Game over saves a
 * new best. OnStart reads the magneto, so SetMagneto must run between OnGameReset and OnStart.
 */
using UnityEngine;

public class BestScoreScript : MonoBehaviour
{
	/// <summary>
	/// Marker renderers. They stay hidden until SetBestScoreLine places the marker.
	/// </summary>
	[SerializeField]
	private MeshRenderer[]		_renderers = null;

	/// <summary>
	/// SetBestScoreLine shows nothing unless the best distance is above this value.
	/// </summary>
	[SerializeField]
	private float 				_minDistance = 5f;

	/// <summary>
	/// Gates Update. SetMagneto and OnStart set it; game over clears it.
	/// </summary>
	private bool				_isEnabled = false;

	/// <summary>
	/// Start of the current straight segment. It is the magneto's position after a reset, then the
	/// position of each triggered block.
	/// </summary>
	private Vector3 			_currentPoint = Vector3.zero;

	private MagnetoScript 		_magneto = null;

	private BlockDirection		_direction = BlockDirection.UP;

	/// <summary>
	/// Distance covered before the current segment. Update adds the progress along the segment to
	/// it.
	/// </summary>
	private float 				_additiveValue = 0f;

	/// <summary>
	/// Set by a reset so that OnStart places the marker only once per reset.
	/// </summary>
	private bool 				_isReseted = false;

	/// <summary>
	/// Direction blocks triggered since the last reset, counted for achievements.
	/// </summary>
	private int					_cornerCounter = 0;

	#region MonoBehaviour

	private void Start()
	{
		// OnDestroy undoes each subscription; otherwise the static events would keep calling a
		// destroyed object.
		MagnetoScript.OnPreStart +=  OnGameReset;
		MagnetoScript.OnGameOver += OnGameOver;
		MagnetoScript.OnGameStart += SetMagneto;
		DirectionBlockScript.OnBlockRespawned += TryPutBestScoreMarker;
		DirectionBlockScript.OnDirectionBlockTriggered += SetDistancePoints;
		TutorialScript.OnTutorialFinished += OnStart;

		for (int i = 0; i < _renderers.Length; i++)
		{
			_renderers[i].enabled = false;
		}
	}

	private void OnDestroy()
	{
		MagnetoScript.OnPreStart -= OnGameReset;
		MagnetoScript.OnGameOver -= OnGameOver;
		MagnetoScript.OnGameStart -= SetMagneto;
		DirectionBlockScript.OnBlockRespawned -= TryPutBestScoreMarker;
		DirectionBlockScript.OnDirectionBlockTriggered -= SetDistancePoints;
		TutorialScript.OnTutorialFinished -= OnStart;
	}

	#endregion

	private void OnGameOver(MagnetoScript magneto)
	{
		_isEnabled = false;
		
		// A run that ties the best writes the same value back. A shorter run leaves the best
		// untouched.
		if (GameStateSingleton.Instance.BestDistance <= GameStateSingleton.Instance.CurrentDistance)
		{
			GameStateSingleton.Instance.BestDistance = GameStateSingleton.Instance.CurrentDistance;
		}
	}

	private void OnGameReset(MagnetoScript magneto)
	{
		_isReseted = true;

		for (int i = 0; i < _renderers.Length; i++)
		{
			_renderers[i].enabled = false;
		}

		// A Y rotation of 180 is the facing TryPutBestScoreMarker uses for UP, which matches the
		// direction after a reset.
		transform.rotation = Quaternion.Euler(0f, 180f, 0f);
		_magneto = null;
		_direction = BlockDirection.UP;
		// Starts the first segment at the magneto. OnStart sets it again when the tutorial ends.
		_currentPoint = magneto.View.position;

		GameStateSingleton.Instance.CurrentDistance = 0f;
		_additiveValue = 0f;
		_cornerCounter = 0;
	}

	private void OnStart()
	{
		if (_isReseted)
		{
			_isReseted = false;

			// With direction UP, the first marker lies BestDistance ahead of the magneto along +z.
			_currentPoint = _magneto.View.position;
			SetBestScoreLine(_direction, _currentPoint, GameStateSingleton.Instance.BestDistance);
			_isEnabled = true;
		}
	}

	private void SetMagneto(MagnetoScript magneto)
	{
		_magneto = magneto;
		_isEnabled = true;
	}

	private void SetDistancePoints(DirectionBlockScript block)
	{
		// The block becomes the new segment start, and the distance so far is frozen. For example,
		// 40 units reached at the block plus 3 units along the new direction gives 43.
		_currentPoint = block.transform.position;
		_additiveValue = GameStateSingleton.Instance.CurrentDistance;
		_direction = block.Direction;

		_cornerCounter++;

		// Achievements are reported at the 1st, 5th and 10th corner only.
		if (_cornerCounter == 1)
		{
			GCControler.GCReportAchivement(GCControler.Achivements.RookieDistance, 100);
		} else if(_cornerCounter == 5)
		{
			GCControler.GCReportAchivement(GCControler.Achivements.AdvanceDistance, 100);
		} else if(_cornerCounter == 10)
		{
			GCControler.GCReportAchivement(GCControler.Achivements.ExpertDistance, 100);
		}
	}

	private void TryPutBestScoreMarker(DirectionBlockScript block)
	{
		// The distance at which the player will reach the new block. Example: _additiveValue 30,
		// segment start z=10, block z=25 gives an offset of 45. With a best of 60, the marker goes
		// 15 units past the block in the block's direction.
		float offset = _direction == BlockDirection.UP ? Mathf.Abs(_currentPoint.z - block.transform.position.z) : Mathf.Abs(_currentPoint.x - block.transform.position.x);
		offset += _additiveValue;

		if (offset < GameStateSingleton.Instance.BestDistance)
		{
			// Faces the marker along the block's new direction, using the same angles as the
			// reset.
			if (block.Direction == BlockDirection.UP)
			{
				transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			} else if (block.Direction == BlockDirection.LEFT)
			{
				transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			} else
			{
				transform.rotation = Quaternion.Euler(0f, -90f, 0f);
			}
			SetBestScoreLine(block.Direction, block.transform.position, (GameStateSingleton.Instance.BestDistance - offset));
		} else
		{
			// Otherwise the marker lies on the current straight before the block; if the block spawned
			// within 10 units of it, the marker is pushed 10 units back along the current direction,
			// clear of the corner.
			if (Vector3.Distance(block.transform.position, transform.position) < 10f)
			{
				Vector3 point = transform.position;
				if (_direction == BlockDirection.UP)
				{
					point.z -= 10f;
				} else if (_direction == BlockDirection.LEFT)
				{
					point.x += 10f;
				} else
				{
					point.x -= 10f;
				}
				transform.position = point;
			}
		}
	}

	private void Update()
	{
		if (!_isEnabled)
		{
			return;
		}
		
		// Each direction measures progress with its own sign: UP along +z, LEFT along -x, any
		// other along +x. SetBestScoreLine uses the same convention.
		if (_direction == BlockDirection.UP)
		{
			GameStateSingleton.Instance.CurrentDistance = _additiveValue + _magneto.View.transform.position.z - _currentPoint.z;
		} else if (_direction == BlockDirection.LEFT)
		{
			GameStateSingleton.Instance.CurrentDistance = _additiveValue + _currentPoint.x - _magneto.View.transform.position.x;
		} else
		{
			GameStateSingleton.Instance.CurrentDistance = _additiveValue + _magneto.View.transform.position.x - _currentPoint.x;
		}
	}

	/// <summary>
	/// Puts the marker distance units from pointToStart along direction, keeps the marker's own
	/// height, and shows it. If the result is within 10 units of the start, heights included, it
	/// moves 10 further. At equal heights, a distance of 4 on UP ends 14 ahead.
	/// </summary>
	public void SetBestScoreLine(BlockDirection direction, Vector3 pointToStart, float distance)
	{
		if (GameStateSingleton.Instance.BestDistance > _minDistance)
		{
			Vector3 place = Vector3.zero;
			if (direction == BlockDirection.UP)
			{
				place = new Vector3(pointToStart.x, transform.position.y, pointToStart.z + distance);
				if (Vector3.Distance(place, pointToStart) < 10f)
				{
					place.z += 10f;
				}
			} else if (direction == BlockDirection.LEFT)
			{
				place = new Vector3(pointToStart.x - distance, transform.position.y, pointToStart.z);
				if (Vector3.Distance(place, pointToStart) < 10f)
				{
					place.x -= 10f;
				}
			} else
			{
				place = new Vector3(pointToStart.x + distance, transform.position.y, pointToStart.z);
				if (Vector3.Distance(place, pointToStart) < 10f)
				{
					place.x += 10f;
				}
			}
			transform.position = place;
			
			for (int i = 0; i < _renderers.Length; i++)
			{
				_renderers[i].enabled = true;
			}
		}
	}
}
