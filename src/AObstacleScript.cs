using UnityEngine;

/// <summary>
/// An obstacle on the road, known by its GameObject name ("bench", "Cone", "cow", ...). Calls the
/// ball when in reach (the ball's size plus its own).
/// </summary>
public class AObstacleScript : MonoBehaviour
{
    [SerializeField]
    private float _size = 1f;

    private MagnetoScript _magneto;

    public float Size { get { return _size; } }
    // True until glued or hit.
    public bool IsEnabled { get; set; } = true;

    void Awake()
    {
        MagnetoScript.OnPreStart += SetMagneto;
    }

    void OnDestroy()
    {
        MagnetoScript.OnPreStart -= SetMagneto;
    }

    void Update()
    {
        if (IsEnabled && _magneto != null && Vector3.Distance(_magneto.View.position, transform.position) < _magneto.CurrentSize + _size)
            _magneto.Touch(this);
    }

    private void SetMagneto(MagnetoScript magneto) { _magneto = magneto; }
}
