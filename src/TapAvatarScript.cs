/*
 * Reports a tap on this object's collider: OnTapAvatar fires with its transform only if the
 * pointer moved less than 10 pixels between press and release, so drags are ignored.
 */
using UnityEngine;

public class TapAvatarScript : MonoBehaviour
{
    public delegate void TapAvatarHandler(Transform avatar);
    public static TapAvatarHandler OnTapAvatar = (Transform a) => { };

    private float _maxDistance = 10f;
    private Vector3 _mouseDownPos = Vector3.zero;

    void OnMouseDown()
    {
        _mouseDownPos = Input.mousePosition;
    }

    void OnMouseUp()
    {
        if (Vector3.Distance(_mouseDownPos, Input.mousePosition) < _maxDistance)
        {
            OnTapAvatar(transform);
        }
    }
}
