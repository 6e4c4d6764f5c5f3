/*
 * When used, the bonus raises static OnSpeedoStart with itself so listeners can read SpeedoTime;
 * both events start as empty handlers, so raising them needs no null check.
 */
using UnityEngine;

/// <summary>Speed power-up: the ball runs faster for SpeedoTime seconds.</summary>
public class SpeedoScript : ABonusScript
{
    public delegate void SpeedoHandler(SpeedoScript speedo);
    public static SpeedoHandler OnSpeedoStart = (s) => { };
    public static SpeedoHandler OnSpeedoEnd = (s) => { };

    [SerializeField]
    private float _speedoTime = 5f;

    public float SpeedoTime { get { return _speedoTime; } }

    protected override void Use()
    {
        OnSpeedoStart(this);
    }
}
