/*
 * Scales and turns one avatar of the scroller ring each frame, based on its distance from the
 * front point at the scroller's radius on the negative z axis. When an avatar comes within 1.5
 * units it notifies CharacterActivation once per approach. After OnPlayAvatar fires, the avatar
 * holding that notice stops facing a fixed point and turns to a fixed rotation.
 */
using UnityEngine;

public class CharacterAvatar : MonoBehaviour
{
    private Vector3 _lookAtVector = new Vector3(30, 0, -100);
    private Vector3 _targetPoint;
    private float _scaleToLargeDistance = 1.5f;
    private bool _selectedAvatarSend;
    private bool _releaseLookAtForAnimation;
    private CharactersScroller _scroller;


    private void OnEnable()
    {
        _scroller = GetComponentInParent<CharactersScroller>();
        _targetPoint = new Vector3(0, 0, -_scroller.RotatorRadius);

        CharacterActivation.OnPlayAvatar += AnimateSelected;
    }


    private void OnDisable()
    {
        CharacterActivation.OnPlayAvatar -= AnimateSelected;
    }


    private void Update()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, ScaleAvatar, Time.deltaTime * 20);

        if (_releaseLookAtForAnimation)
        {
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0, 180, 0), Time.deltaTime * 4);
        }
        else
        {
            transform.LookAt(_lookAtVector);
        }
    }


    private void AnimateSelected()
    {
        if (_selectedAvatarSend)
        {
            _releaseLookAtForAnimation = true;
        }
    }


    private Transform SetCurrentAvatarAsSelected
    {
        set
        {
            if (!_selectedAvatarSend)
            {
                GetComponentInParent<CharacterActivation>().CheckSelectedAvatar(value);
                _selectedAvatarSend = true;

                GetComponent<AudioSource>().Play();
            }
        }
    }


    private Vector3 ScaleAvatar
    {
        get
        {
            // Base scale falls by 0.1 per unit of distance and is floored at 0.2, reached beyond
            // distance 8. Within 1.5 it is boosted: at distance 0.5, 0.95 × (1 + 1.0 × 0.7) ≈
            // 1.62; at 1.5 the boost is gone and the scale is 0.85.
            Vector3 selectedScale = Vector3.one * (1 - Vector3.Distance(transform.position, _targetPoint) / 10);
            if (selectedScale.x < 0.2f) return Vector3.one * 0.2f;
            
            if (Vector3.Distance(transform.position, _targetPoint) <= _scaleToLargeDistance)
            {
                SetCurrentAvatarAsSelected = transform;
                return selectedScale * (1f + (_scaleToLargeDistance - Vector3.Distance(transform.position, _targetPoint)) * 0.7f);
            }
            else
            {
                // Leaving the range clears the flag, so the next approach notifies again.
                _selectedAvatarSend = false;
                return selectedScale;
            }
        }
    }
}
