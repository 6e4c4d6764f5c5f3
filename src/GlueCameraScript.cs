/*
 * Plays a camera "move" animation whenever a result is shown and whenever a run pre-starts,
 * subscribing to both static events in Awake and removing them in OnDestroy.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[RequireComponent(typeof(Animator))]
public class GlueCameraScript : MonoBehaviour
{
    private Animator _animator;

    private void Awake()
    {
        _animator = GetComponent<Animator>();
        ResultScript.OnResultShow += AnimationPlay;
        MagnetoScript.OnPreStart += AnimationPlay;
    }

    private void OnDestroy()
    {
        ResultScript.OnResultShow -= AnimationPlay;
        MagnetoScript.OnPreStart -= AnimationPlay;
    }

    private void AnimationPlay()
    {
        _animator.SetTrigger("move");
    }

    /// <summary>
    /// Overload matching the OnPreStart signature; the magneto argument is ignored.
    /// </summary>
    private void AnimationPlay(MagnetoScript magneto)
    {
        _animator.SetTrigger("move");
    }
}
