/*
 * Pulls an obstacle toward the magnet object while the magnet effect is on, and can play a sound
 * when the magnet gets close. The magnet reference comes from OnPreStart, and the on and off state
 * from the magnet start and stop events. Game over stops any pending distance check. Every
 * subscription is removed in OnDestroy; removing with a new delegate works because delegates
 * compare equal by target and method.
 */
using UnityEngine;
using System.Collections;

public class ObjectMagnetScript : MonoBehaviour
{
    [SerializeField]
    private AObstacleScript _object;
    [SerializeField]
    private float _force = 35;

    private bool _isEnabled;
    private MagnetoScript _magnet;
    private IEnumerator _checkDistanceCorutine;
    private string _myClip;
    private bool _isCheckingDistance;

    void Awake()
    {
        MagnetScript.OnMagnetStart += new MagnetScript.MagnetHandler(Enable);

        MagnetoScript.OnMagnetStop  += new MagnetoScript.MagnetHandler(Disable);
        MagnetoScript.OnMagnetStop  += new MagnetoScript.MagnetHandler(Disable);
        MagnetoScript.OnPreStart    += new MagnetoScript.MagnetoHandler(OnMagnetOn);

        MagnetoScript.OnGameOver    += new MagnetoScript.MagnetoHandler(StopCheckingDistance);
    }

    void OnDestroy()
    {
        MagnetoScript.OnPreStart -= new MagnetoScript.MagnetoHandler(OnMagnetOn);

        MagnetoScript.OnMagnetStop -= new MagnetoScript.MagnetHandler(Disable);
        MagnetoScript.OnMagnetStop -= new MagnetoScript.MagnetHandler(Disable);
        MagnetScript.OnMagnetStart -= new MagnetScript.MagnetHandler(Enable);
        MagnetoScript.OnGameOver   -= new MagnetoScript.MagnetoHandler(StopCheckingDistance);
    }

    private void Enable(MagnetScript magnet, float time) { _isEnabled = true; }
    private void Disable(MagnetScript magnet, float time) { _isEnabled = false; }
    private void Disable()  {   _isEnabled = false; }

    void Update()
    {
        if (!_isEnabled || !_object.IsEnabled || _magnet == null)
            return;

        // Only obstacles whose Size is no larger than the magnet's CurrentSize are pulled. Unlike
        // coins, they are pulled over the full MagnetRange.
        if (_magnet.CurrentSize >= _object.Size && _magnet.MagnetRange > Vector3.Distance(_magnet.View.position, transform.position))
        {
            transform.position -= (transform.position - _magnet.View.position).normalized * Time.smoothDeltaTime * (_force * _magnet.CurrentSize);
        }
    }

    void OnMagnetOn(MagnetoScript magnet) { _magnet = magnet; }

    /// <summary>
    /// Starts a coroutine that waits until the magnet is within 28 units and then plays the clip
    /// named by obstacleType once. The enumerator is kept so StopCheckingDistance can cancel it.
    /// _magnet must already be set, because the coroutine reads its position every frame.
    /// </summary>
    public void CheckDistance(string obstacleType)
    {
        _checkDistanceCorutine = DistanceToMagneto();
        _isCheckingDistance = true;
        _myClip = obstacleType;
        StartCoroutine(_checkDistanceCorutine);
    }

    public void StopCheckingDistance(MagnetoScript magnet)
    {
        // The flag skips the stop when no check has been started and no enumerator has been stored
        // yet.
        if (_isCheckingDistance)
        {
            StopCoroutine(_checkDistanceCorutine);
            _isCheckingDistance = false;
        }
    }

    private IEnumerator DistanceToMagneto()
    {
        while (Vector3.Distance(_magnet.View.transform.position, transform.position) > 28)
        {
            yield return null;
        }
        SFXControllerScript.Instance.Play(_myClip);
    }
}
