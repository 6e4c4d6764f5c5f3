using UnityEngine;

/// <summary>
/// On the ball's avatar object: shows the current avatar's model under it at each pre-start.
/// </summary>
public class CharacterMagnetoReplace : MonoBehaviour
{
    public static CharacterMagnetoReplace instance;

    // Serialized so that ResultScript's copy points at its own model, which it removes.
    [SerializeField]
    private GameObject _model;

    public string CurrentAvatarName { get; private set; }

    void Awake()
    {
        // The copy ResultScript makes is only a figure: it neither takes over nor joins events.
        if (instance != null)
            return;
        instance = this;
        MagnetoScript.OnPreStart += PreStart;
    }

    void OnDestroy()
    {
        MagnetoScript.OnPreStart -= PreStart;
    }

    private void PreStart(MagnetoScript magneto)
    {
        RemoveAvatar();
        CurrentAvatarName = GameStateSingleton.Instance.GetCurrentAvatar();
        _model = (GameObject)Instantiate(Resources.Load("Characters/" + CurrentAvatarName));
        _model.transform.SetParent(transform, false);
    }

    public void RemoveAvatar()
    {
        if (_model != null)
            Destroy(_model);
    }
}
