using UnityEngine;

/// <summary>
/// A pick-up on the road: in reach of the ball (its size) it is used once and hides itself.
/// </summary>
public abstract class ABonusScript : MonoBehaviour
{
    public static bool gBonusRespawned;
    public static int gBonusIndex;

    private MagnetoScript _magneto;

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
        if (_magneto != null && Vector3.Distance(_magneto.View.position, transform.position) < _magneto.CurrentSize)
        {
            gameObject.SetActive(false);
            Use();
        }
    }

    private void SetMagneto(MagnetoScript magneto) { _magneto = magneto; }

    protected abstract void Use();
}
