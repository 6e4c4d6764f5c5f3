using UnityEngine;
using System.Collections;

/// <summary>
/// The ball. Rolls along its direction, turns at direction blocks, glues obstacles no bigger than
/// itself and stops at a bigger one (game over).
/// </summary>
public class MagnetoScript : MonoBehaviour
{
    public delegate void MagnetoHandler(MagnetoScript magneto);
    public delegate void ObstacleHandler(MagnetoScript magneto, AObstacleScript obstacle, float timer);
    public delegate void MagnetHandler();

    public static MagnetoHandler OnPreStart = (m) => { };
    public static MagnetoHandler OnGameStart = (m) => { };
    public static MagnetoHandler OnGameOver = (m) => { };
    // No shield source exists, so nothing raises the two shield events.
    public static MagnetoHandler OnShieldHit = (m) => { };
    public static MagnetoHandler OnUseShield = (m) => { };
    public static MagnetoHandler OnUseMagnet = (m) => { };
    public static ObstacleHandler OnObstacleGlued = (m, o, t) => { };
    public static MagnetHandler OnCountDownStart = () => { };
    public static MagnetHandler OnMagnetStop = () => { };

    public static int startCoins;

    [SerializeField]
    private float _speed = 20f;
    [SerializeField]
    private float _startSize = 1f;
    [SerializeField]
    private float _growth = 0.1f;
    [SerializeField]
    private float _magnetRange = 30f;

    private Vector3 _startPosition;
    private BlockDirection _direction = BlockDirection.UP;
    private bool _isRolling;
    private float _speedFactor = 1f;
    private float _startTime;
    private AObstacleScript _hitObstacle;

    public Transform View { get { return transform; } }
    public float MagnetRange { get { return _magnetRange; } }
    public float CurrentSize { get; private set; }

    void Awake()
    {
        _startPosition = transform.position;
        TapTapAnimationScript.CanStartGame += StartGame;
        DirectionBlockScript.OnDirectionBlockTriggered += Turn;
        SmallContinueScript.OnPayCoinsToContinue += Continue;
        AdScript.OnWatchAdToContinue += Continue;
        MagnetScript.OnMagnetStart += UseMagnet;
        SpeedoScript.OnSpeedoStart += UseSpeedo;
    }

    void OnDestroy()
    {
        TapTapAnimationScript.CanStartGame -= StartGame;
        DirectionBlockScript.OnDirectionBlockTriggered -= Turn;
        SmallContinueScript.OnPayCoinsToContinue -= Continue;
        AdScript.OnWatchAdToContinue -= Continue;
        MagnetScript.OnMagnetStart -= UseMagnet;
        SpeedoScript.OnSpeedoStart -= UseSpeedo;
    }

    void Update()
    {
        if (!_isRolling)
            return;
        Vector3 dir = _direction == BlockDirection.UP ? Vector3.forward : (_direction == BlockDirection.LEFT ? Vector3.left : Vector3.right);
        transform.position += dir * _speed * _speedFactor * Time.deltaTime;
    }

    public void RestartGame()
    {
        GameStateSingleton.Instance.ResetGameState();
        transform.position = _startPosition;
        CurrentSize = _startSize;
        _direction = BlockDirection.UP;
        _isRolling = false;
        _startTime = Time.time;
        startCoins = GameStateSingleton.Instance.TotalCoins;
        OnPreStart(this);
        OnCountDownStart();
    }

    public void PlayRestartGameSound()
    {
        SFXControllerScript.Instance.Play("play");
    }

    /// <summary>
    /// Rolls only once the tutorial was shown; on a first run the tutorial shows and the next
    /// CanStartGame starts the ball.
    /// </summary>
    private void StartGame()
    {
        OnGameStart(this);
        if (GameStateSingleton.Instance.WasTutorialShowed)
            _isRolling = true;
    }

    /// <summary>
    /// Called each frame by an enabled obstacle in reach; acts only while rolling, so a stopped
    /// ball leaves other obstacles for later.
    /// </summary>
    public void Touch(AObstacleScript obstacle)
    {
        if (!_isRolling)
            return;
        obstacle.IsEnabled = false;
        if (CurrentSize >= obstacle.Size)
        {
            GameStateSingleton.Instance.CurrentScore++;
            CurrentSize += _growth;
            OnObstacleGlued(this, obstacle, Time.time - _startTime);
        }
        else
        {
            _isRolling = false;
            _hitObstacle = obstacle;
            OnGameOver(this);
        }
    }

    /// <summary>
    /// Takes the block's lateral coordinate (x when turning UP, z otherwise) so the ball runs on
    /// the new road's axis.
    /// </summary>
    private void Turn(DirectionBlockScript block)
    {
        Vector3 p = transform.position;
        if (block.Direction == BlockDirection.UP)
            p.x = block.transform.position.x;
        else
            p.z = block.transform.position.z;
        transform.position = p;
        _direction = block.Direction;
    }

    /// <summary>Removes the obstacle that stopped the ball; the countdown then starts it again.</summary>
    private void Continue()
    {
        _hitObstacle.gameObject.SetActive(false);
        OnCountDownStart();
    }

    private void UseMagnet(MagnetScript magnet, float time)
    {
        OnUseMagnet(this);
        StartCoroutine(After(time, () => OnMagnetStop()));
    }

    private void UseSpeedo(SpeedoScript speedo)
    {
        _speedFactor = 2f;
        StartCoroutine(After(speedo.SpeedoTime, () => { _speedFactor = 1f; SpeedoScript.OnSpeedoEnd(speedo); }));
    }

    private IEnumerator After(float time, System.Action done)
    {
        yield return new WaitForSeconds(time);
        done();
    }
}
