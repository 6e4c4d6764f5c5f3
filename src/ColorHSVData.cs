using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Colour tone setups, one per HSVColorCorrection.ColorSetupName; each channel is hue (degrees),
/// saturation and value. The shipped values are the blank placeholder (0, 1, 1).
/// </summary>
public class ColorHSVData : ScriptableObject
{
    [System.Serializable]
    public struct ColorHSVStruct
    {
        public HSVColorCorrection.ColorSetupName ColorSetupName;
        public Vector3 Red;
        public Vector3 Green;
        public Vector3 Blue;
    }

    /// <summary>The setup that SetNewColorSetup writes.</summary>
    [SerializeField]
    private HSVColorCorrection.ColorSetupName _colorSetupName;

    [SerializeField]
    private List<ColorHSVStruct> _setups = System.Enum.GetValues(typeof(HSVColorCorrection.ColorSetupName))
        .Cast<HSVColorCorrection.ColorSetupName>()
        .Select(n => new ColorHSVStruct { ColorSetupName = n, Red = new Vector3(0, 1, 1), Green = new Vector3(0, 1, 1), Blue = new Vector3(0, 1, 1) })
        .ToList();

    public ColorHSVStruct GetAvatarColorToneData(HSVColorCorrection.ColorSetupName name)
    {
        return _setups.Find(s => s.ColorSetupName == name);
    }

    public void SetNewColorSetup(Vector3 red, Vector3 green, Vector3 blue)
    {
        _setups[_setups.FindIndex(s => s.ColorSetupName == _colorSetupName)] =
            new ColorHSVStruct { ColorSetupName = _colorSetupName, Red = red, Green = green, Blue = blue };
    }
}
