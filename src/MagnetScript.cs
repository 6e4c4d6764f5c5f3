using UnityEngine;

/// <summary>Magnet power-up: the ball pulls smaller obstacles for _time seconds.</summary>
public class MagnetScript : ABonusScript
{
    public delegate void MagnetHandler(MagnetScript magnet, float time);
    public static MagnetHandler OnMagnetStart = (m, t) => { };

    [SerializeField]
    private float _time = 10f;

    protected override void Use()
    {
        OnMagnetStart(this, _time);
    }
}
