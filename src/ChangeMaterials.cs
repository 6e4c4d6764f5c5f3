using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Utility class changes avatar materials for particular color effect (red, green and blue). 
/// Class is attached to each avatar model loaded on the characters panel.
/// </summary>
public class ChangeMaterials : MonoBehaviour {

	/// <summary>Main light in panel scene. Shadow empasize on color due to rgb</summary>
	[SerializeField]
	private Light _mainLight;
	/// <summary>Scriptable object containing rgb values to calculate proper rgb data in shader</summary>
	[SerializeField]
	private ColorHSVData _HSVData;
	/// <summary>List of materials used in avatar model</summary>
	[SerializeField]
	private List<Material> _materials = new List<Material>();
	/// <summary>List of Grayscale materials used in avatar model</summary>
	[SerializeField]
	private List<Material> _grayScaleMaterials = new List<Material>();
	/// <summary>Avatar data containing current avatar tone</summary>
	[SerializeField]
	private AvatarData _avatarData;

	/// <summary>Grey scale supporting shader loaded at runtime.</summary>
	private Shader _newShader;

	private float RX;
	private float RY;
	private float RZ;

	private float GX;
	private float GY;
	private float GZ;

	private float BX;
	private float BY;
	private float BZ;

	[SerializeField]
	private bool _BackToStandard;

	private void OnEnable()
	{
		ResultScript.OnResultShow 		+= ResetEffects;
		PrizePanelAvatar.OnInitPrizeHandler	+= ResetEffects;
		CoinsPanelScript.OnInitGiftAnimation 		+= ResetEffects;
		MagnetoScript.OnPreStart		+= SetEffect;
	}

	private void OnDisable()
	{
		ResultScript.OnResultShow 		-= ResetEffects;
		PrizePanelAvatar.OnInitPrizeHandler	-= ResetEffects;
		CoinsPanelScript.OnInitGiftAnimation 		-= ResetEffects;
		MagnetoScript.OnPreStart		-= SetEffect;
	}

	private void ResetEffects()
	{
		_mainLight.shadowStrength = 1.0f;
		// Materials are shared assets, so changing a shader here changes every renderer that uses
		// them.
		_newShader = Shader.Find("Legacy Shaders/VertexLit");
		for (int i = 0; i < _materials.Count; i++)
		{
			// These names get Diffuse so the ground keeps lighting, while every other material
			// gets VertexLit.
			if (_materials[i].name == "road" || 
				_materials[i].name == "road_bridge" ||
				_materials[i].name == "corner" ||
				_materials[i].name == "dzialka" ||
				_materials[i].name == "las_dzialka")
			{
				_materials[i].shader = Shader.Find("Legacy Shaders/Diffuse");
			}
			else
			{
				_materials[i].shader = _newShader;
			}
		}
		for (int i = 0; i < _grayScaleMaterials.Count; i++)
		{
			_grayScaleMaterials[i].shader = _newShader;
		}
	}

	private void GrayScaleEffects()
	{
		_mainLight.shadowStrength = 0.7f;
		_newShader = Shader.Find("Custom/GreyScale");
		for (int i = 0; i < _materials.Count; i++)
		{
					_materials[i].shader = _newShader;
		}
		for (int i = 0; i < _grayScaleMaterials.Count; i++)
		{
			_grayScaleMaterials[i].shader = _newShader;
		}
	}

	private void SetEffect(MagnetoScript magneto)
	{
		// Always resets first, so when the tone turns out to be None, or _BackToStandard is set,
		// the materials are left on their standard shaders.
		ResetEffects();

		// The tone is looked up from whichever avatar is current when the run pre-starts.
		ColorHSVData.ColorHSVStruct setup = _HSVData.GetAvatarColorToneData(_avatarData.GetAvatarColorTone(GameStateSingleton.Instance.GetCurrentAvatar()));

		if (setup.ColorSetupName == HSVColorCorrection.ColorSetupName.None || _BackToStandard) return;

		if (setup.ColorSetupName == HSVColorCorrection.ColorSetupName.Grayscale)
		{
			GrayScaleEffects();
			return;
		}
		// Each tone has its own shadow strength: 1.0 for standard, 0.7 for greyscale, 0.33 for
		// HSV.
		_mainLight.shadowStrength = 0.33f;
		_newShader = Shader.Find("Custom/HSV Simple");
		
		for (int i = 0; i < _materials.Count; i++)
		{
			
			// The channel vectors hold hue in degrees in x, saturation in y and value in z; each
			// Vsu/Vsw pair is value times saturation times the cosine/sine of the hue.
			float redVsu = (setup.Red.z * setup.Red.y) * Mathf.Cos(setup.Red.x * Mathf.PI / 180);
			float redVsw = (setup.Red.z * setup.Red.y) * Mathf.Sin(setup.Red.x * Mathf.PI / 180);
			float greenVsu = (setup.Green.z * setup.Green.y) * Mathf.Cos(setup.Green.x * Mathf.PI / 180);
			float greenVsw = (setup.Green.z * setup.Green.y) * Mathf.Sin(setup.Green.x * Mathf.PI / 180);
			float blueVsu = (setup.Blue.z * setup.Blue.y) * Mathf.Cos(setup.Blue.x * Mathf.PI / 180);
			float blueVsw = (setup.Blue.z * setup.Blue.y) * Mathf.Sin(setup.Blue.x * Mathf.PI / 180);

			// With saturation 1 and hue 0, redVsu is V and redVsw is 0, so RX is V, RY is 0 and RZ is 0:
			// the red channel is just scaled by V.
			RX = 0.299f * setup.Red.z + 0.701f * redVsu + 0.168f * redVsw;
			RY = 0.587f * setup.Red.z - 0.587f * redVsu + 0.330f * redVsw;
			RZ = 0.114f * setup.Red.z - 0.114f * redVsu - 0.497f * redVsw;
			GX = 0.299f * setup.Green.z - 0.299f * greenVsu - 0.328f * greenVsw;
			GY = 0.587f * setup.Green.z + 0.413f * greenVsu + 0.035f * greenVsw;
			GZ = 0.114f * setup.Green.z - 0.114f * greenVsu + 0.292f * greenVsw;
			BX = 0.299f * setup.Blue.z - 0.300f * blueVsu + 1.250f * blueVsw;
			BY = 0.587f * setup.Blue.z - 0.588f * blueVsu - 1.050f * blueVsw;
			BZ = 0.114f * setup.Blue.z + 0.886f * blueVsu - 0.203f * blueVsw;

			// The coefficients do not depend on i, so every material gets the same nine values;
			// only the assignment needs to be inside the loop.
			_materials[i].shader = _newShader;
			_materials[i].SetFloat("_RX", RX);
			_materials[i].SetFloat("_RY", RY);
			_materials[i].SetFloat("_RZ", RZ);
			_materials[i].SetFloat("_GX", GX);
			_materials[i].SetFloat("_GY", GY);
			_materials[i].SetFloat("_GZ", GZ);
			_materials[i].SetFloat("_BX", BX);
			_materials[i].SetFloat("_BY", BY);
			_materials[i].SetFloat("_BZ", BZ);
		}
	}

}
