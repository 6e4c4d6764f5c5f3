using UnityEngine;

/// <summary>
/// Corner block: when the ball reaches it (within the ball's size) the road turns to Direction.
/// </summary>
public class DirectionBlockScript : MonoBehaviour
{
    public delegate void DirectionBlockHandler(DirectionBlockScript block);
    public static DirectionBlockHandler OnBlockRespawned = (b) => { };
    public static DirectionBlockHandler OnDirectionBlockEntered = (b) => { };
    public static DirectionBlockHandler OnDirectionBlockTriggered = (b) => { };

    [SerializeField]
    private BlockDirection _direction;

    private MagnetoScript _magneto;
    private bool _isTriggered;

    public BlockDirection Direction { get { return _direction; } }

    void Awake()
    {
        MagnetoScript.OnPreStart += SetMagneto;
    }

    void OnDestroy()
    {
        MagnetoScript.OnPreStart -= SetMagneto;
    }

    void OnEnable()
    {
        _isTriggered = false;
        OnBlockRespawned(this);
    }

    void Update()
    {
        if (!_isTriggered && _magneto != null && Vector3.Distance(_magneto.View.position, transform.position) < _magneto.CurrentSize)
        {
            _isTriggered = true;
            // Camera turns on "entered", the distance is banked on "triggered": both at once.
            OnDirectionBlockEntered(this);
            OnDirectionBlockTriggered(this);
        }
    }

    // A new run passes the block again.
    private void SetMagneto(MagnetoScript magneto) { _magneto = magneto; _isTriggered = false; }
}
