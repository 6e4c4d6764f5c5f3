/*
 * Pulls a coin toward the magnet object while the coin is enabled and within a third of the
 * magnet's range. The magnet reference arrives through the static OnPreStart event, which is
 * subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class MagnetMovementScript : MonoBehaviour
{
    [SerializeField]
    private CoinScript _object;
    [SerializeField]
    private float _force = 35;

    private MagnetoScript _magnet;

    void Awake()
    {
        MagnetoScript.OnPreStart    += new MagnetoScript.MagnetoHandler(OnMagnetOn);
    }

    void OnDestroy()
    {
        MagnetoScript.OnPreStart -= new MagnetoScript.MagnetoHandler(OnMagnetOn);
    }

    void Update()
    {
        if (!_object.IsEnabled || _magnet == null)
            return;

        if (_magnet.MagnetRange / 3.0f > Vector3.Distance(_magnet.View.position, transform.position))
        {
            // Moves toward the magnet view at _force times CurrentSize units per second. For
            // example, with a range of 30 the pull starts inside 10 units.
            transform.position -= (transform.position - _magnet.View.position).normalized * Time.smoothDeltaTime * (_force * _magnet.CurrentSize);
        }
    }

    private void OnMagnetOn(MagnetoScript magnet) { _magnet = magnet; }
}
