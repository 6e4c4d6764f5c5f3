/*
 * Recolours the rendered camera image with a per-channel hue, saturation and value shift, using
 * the same coefficient formula as ChangeMaterials.SetEffect. Start switches the component off, so
 * it only runs once other code enables it. While enabled, each OnRenderImage call reads three HSV
 * entries, turns them into nine coefficients, sets them on the effect material and blits through
 * it. The write-only properties edit those entries. SetHSVData pushes the HSV values captured at
 * the last render into _HSVData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[AddComponentMenu ("Image Effects/Color Adjustments/HSV Color Correction") ]
public class HSVColorCorrection : ImageEffectBase
{
	/// <summary>
	/// Copies of the red, green and blue entries as hue, saturation and value, refreshed in
	/// OnRenderImage. A setter change reaches SetHSVData only after a frame has rendered.
	/// </summary>
	private Vector3 HSVRed;
	private Vector3 HSVGreen;
	private Vector3 HSVBlue;

	[SerializeField]
	private ColorHSVData _HSVData;

	[SerializeField]
	private AvatarData _avatarData;

	/// <summary>
	/// Recomputed on every render. Public but hidden, so assigning them from outside has no lasting
	/// effect.
	/// </summary>
	[HideInInspector]
	public float RX;
	[HideInInspector]
	public float RY;
	[HideInInspector]
	public float RZ;

	[HideInInspector]
	public float GX;
	[HideInInspector]
	public float GY;
	[HideInInspector]
	public float GZ;

	[HideInInspector]
	public float BX;
	[HideInInspector]
	public float BY;
	[HideInInspector]
	public float BZ;

	[SerializeField]
	public enum ColorSetupName
	{
		None,
		Grayscale,
		Fox,
		Ladybug,
		Lion,
		Seal,
		Pig,
		Tiger,
		Unicorn,
		Tomato,
		DiscoBall,
		Magical,
		Koala,
		Puppy
	}

	/// <summary>
	/// One channel's HSV settings; the hue is in degrees, limited to 0–359 in the Inspector.
	/// </summary>
	[Serializable]
	private class ColorHue
	{
		[SerializeField]
		private string _name;
		[SerializeField]
		[Range(0,359)]
		private float _hue;
		[SerializeField]
		private float _saturation = 1f;
		[SerializeField]
		private float _value = 1f;

		public float Hue
		{
			get { return _hue; }
			set { _hue = value; }
		}
		public float Saturation
		{
			get { return _saturation; }
			set { _saturation = value; }
		}
		public float Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
	/// <summary>
	/// Entries 0, 1 and 2 are red, green and blue. With fewer than three entries, OnRenderImage and
	/// the setters throw an index-out-of-range exception.
	/// </summary>
	[SerializeField]
	private List<ColorHue> _colorHSV = new List<ColorHue>();
	protected override void Start()
	{
		GetComponent<HSVColorCorrection>().enabled = false;
	}
	
	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination)
	{			
		// Example for red with hue 90, saturation 1 and value 1: redVsu is about 0 and redVsw is
		// 1. So RX = 0.299 + 0.168 = 0.467, RY = 0.587 + 0.330 = 0.917 and RZ = 0.114 − 0.497 =
		// −0.383.
		float redVsu = (_colorHSV[0].Value * _colorHSV[0].Saturation) * Mathf.Cos(_colorHSV[0].Hue * Mathf.PI / 180);
		float redVsw = (_colorHSV[0].Value * _colorHSV[0].Saturation) * Mathf.Sin(_colorHSV[0].Hue * Mathf.PI / 180);
		float greenVsu = (_colorHSV[1].Value * _colorHSV[1].Saturation) * Mathf.Cos(_colorHSV[1].Hue * Mathf.PI / 180);
		float greenVsw = (_colorHSV[1].Value * _colorHSV[1].Saturation) * Mathf.Sin(_colorHSV[1].Hue * Mathf.PI / 180);
		float blueVsu = (_colorHSV[2].Value * _colorHSV[2].Saturation) * Mathf.Cos(_colorHSV[2].Hue * Mathf.PI / 180);
		float blueVsw = (_colorHSV[2].Value * _colorHSV[2].Saturation) * Mathf.Sin(_colorHSV[2].Hue * Mathf.PI / 180);

		RX = 0.299f * _colorHSV[0].Value + 0.701f * redVsu + 0.168f * redVsw;
		RY = 0.587f * _colorHSV[0].Value - 0.587f * redVsu + 0.330f * redVsw;
		RZ = 0.114f * _colorHSV[0].Value - 0.114f * redVsu - 0.497f * redVsw;
		GX = 0.299f * _colorHSV[1].Value - 0.299f * greenVsu - 0.328f * greenVsw;
		GY = 0.587f * _colorHSV[1].Value + 0.413f * greenVsu + 0.035f * greenVsw;
		GZ = 0.114f * _colorHSV[1].Value - 0.114f * greenVsu + 0.292f * greenVsw;
		BX = 0.299f * _colorHSV[2].Value - 0.300f * blueVsu + 1.250f * blueVsw;
		BY = 0.587f * _colorHSV[2].Value - 0.588f * blueVsu - 1.050f * blueVsw;
		BZ = 0.114f * _colorHSV[2].Value + 0.886f * blueVsu - 0.203f * blueVsw;

		HSVRed = new Vector3(_colorHSV[0].Hue, _colorHSV[0].Saturation, _colorHSV[0].Value);
		HSVGreen = new Vector3(_colorHSV[1].Hue, _colorHSV[1].Saturation, _colorHSV[1].Value);
		HSVBlue = new Vector3(_colorHSV[2].Hue, _colorHSV[2].Saturation, _colorHSV[2].Value);
		
		this.material.SetFloat("_RX", RX);
		this.material.SetFloat("_RY", RY);
		this.material.SetFloat("_RZ", RZ);
		this.material.SetFloat("_GX", GX);
		this.material.SetFloat("_GY", GY);
		this.material.SetFloat("_GZ", GZ);
		this.material.SetFloat("_BX", BX);
		this.material.SetFloat("_BY", BY);
		this.material.SetFloat("_BZ", BZ);

		Graphics.Blit (source, destination, this.material);
	}

	/// <summary>
	/// Saves the HSV values captured at the last render, not the current entries.
	/// </summary>
	public void SetHSVData()
	{
		_HSVData.SetNewColorSetup(HSVRed, HSVGreen, HSVBlue);
	}

	/// <summary>
	/// Write-only; each setter changes one field of an entry, and the change takes effect at the
	/// next render.
	/// </summary>
	public float RedHue { set { _colorHSV[0].Hue = value; } }
	public float RedSaturation { set { _colorHSV[0].Saturation = value; } }
	public float RedValue { set { _colorHSV[0].Value = value; } }
	public float GreenHue { set { _colorHSV[1].Hue = value; } }
	public float GreenSaturation { set { _colorHSV[1].Saturation = value; } }
	public float GreenValue { set { _colorHSV[1].Value = value; } }
	public float BlueHue { set { _colorHSV[2].Hue = value; } }
	public float BlueSaturation { set { _colorHSV[2].Saturation = value; } }
	public float BlueValue { set { _colorHSV[2].Value = value; } }
}
