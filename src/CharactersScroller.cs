using UnityEngine;

/// <summary>
/// The avatar carousel: keeps its children on a circle of RotatorRadius around itself, child 0 at
/// the front point (0, 0, -RotatorRadius) at the start. A horizontal drag turns it; on release it
/// eases to the nearest avatar.
/// </summary>
public class CharactersScroller : MonoBehaviour
{
    public float RotatorRadius = 5f;

    private const float DragSpeed = 0.5f;   // degrees per pixel
    private const float SnapSpeed = 8f;

    private float _angle;
    private float _lastX;
    private bool _dragging;

    private void Update()
    {
        float step = 360f / transform.childCount;

        if (Input.GetMouseButton(0))
        {
            if (_dragging)
            {
                _angle += (Input.mousePosition.x - _lastX) * DragSpeed;
            }
            _lastX = Input.mousePosition.x;
            _dragging = true;
        }
        else
        {
            _dragging = false;
            _angle = Mathf.Lerp(_angle, Mathf.Round(_angle / step) * step, Time.deltaTime * SnapSpeed);
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            float a = (_angle + i * step) * Mathf.Deg2Rad;
            transform.GetChild(i).localPosition = new Vector3(Mathf.Sin(a), 0, -Mathf.Cos(a)) * RotatorRadius;
        }
    }
}
