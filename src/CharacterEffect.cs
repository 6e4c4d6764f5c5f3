/*
 * Changes the gameplay scene's look to suit the current avatar. When MagnetoScript raises
 * OnPreStart, it saves the camera background and ambient colors, asks _avatar for the current
 * avatar's Effect and applies it. The effects use rain or snow particles, the scene and magneto
 * lights, fog, screen noise and track textures. The result, prize and gift events call
 * ResetEffects to restore the saved colors and default textures. SetEffect saves whatever colors
 * are current, so ResetEffects must run between two SetEffect calls; otherwise a dark ScaryNight
 * scene would be saved as the baseline.
 */
using UnityEngine;
using System.Collections.Generic;


public class CharacterEffect : MonoBehaviour
{
    /// <summary>
    /// Values returned by _avatar.GetAvatarEffect. SetEffect gives each value other than None its
    /// own method, and sends None or any unlisted value to None().
    /// </summary>
    public enum Effect
    {
        None,
        SadNovember,
        MeryChristmas,
        ScaryNight,
        OldMovie,
        Football,
        SwimmingPool,
        GrayScale,
        Bowling
    }

    [SerializeField] private Effect _postProcessEffect = Effect.None;
    [SerializeField] private AvatarData _avatar = null;

    [SerializeField] private Camera _mainCamera = null;
    [SerializeField] private ParticleSystem _rain = null;
    [SerializeField] private ParticleSystem _snow = null;
    /// <summary>
    /// Only its Light component is toggled, and only ScaryNight switches it off.
    /// </summary>
    [SerializeField] private GameObject _lightsOnScene = null;
    /// <summary>
    /// Switched on only by ScaryNight.
    /// </summary>
    [SerializeField] private Light _magnetoLight = null;
    /// <summary>
    /// Standard Assets noise image effect, switched on only by OldMovie.
    /// </summary>
    [SerializeField] private UnityStandardAssets.ImageEffects.NoiseAndScratches _screenNoise = null;

    /// <summary>
    /// Baseline colors saved by SetEffect. Until SetEffect first runs they hold default(Color),
    /// with all channels zero, so an earlier ResetEffects would apply transparent black.
    /// </summary>
    private Color _mainCameraOryginBackground;
    private Color _skyColorOrygin;
    private Color _equatorColorOrygin;

    /// <summary>
    /// Pairs a name with a material so the themed methods can find track materials by name. The
    /// public fields and the properties reach the same data; this component uses the fields.
    /// </summary>
    [System.Serializable]
    public class MaterialsEffect
    {
        public string _materialName;
        public Material _material;

        public string MaterialName
        {
            get
            {
                return _materialName;
            }
            set
            {
                _materialName = value;
            }
        }

        public Material Material
        {
            get
            {
                return _material;
            }
            set
            {
                _material = value;
            }
        }
    }

    /// <summary>
    /// Names a texture so the themed methods can find it by name. The first three entries also
    /// serve as default textures by position.
    /// </summary>
    [System.Serializable]
    public class TexturesEffect
    {
        public string _textureName;
        public Texture2D _texture;

        public string TextureName
        {
            get
            {
                return _textureName;
            }
            set
            {
                _textureName = value;
            }
        }

        public Texture2D Texture
        {
            get
            {
                return _texture;
            }
            set
            {
                _texture = value;
            }
        }
    }

    /// <summary>
    /// Entries 0 to 2 of the two lists are paired by position as material and default texture, so
    /// both lists need at least three entries in matching order. The themed methods match by name
    /// instead.
    /// </summary>
    [SerializeField] private List<MaterialsEffect> _materials = new List<MaterialsEffect>();
    [SerializeField] private List<TexturesEffect> _textures = new List<TexturesEffect>();

    private void OnEnable()
    {
        ResultScript.OnResultShow += ResetEffects;
        PrizePanelAvatar.OnInitPrizeHandler += ResetEffects;
        CoinsPanelScript.OnInitGiftAnimation += ResetEffects;
        MagnetoScript.OnPreStart += SetEffect;
    }

    private void OnDisable()
    {
        ResultScript.OnResultShow -= ResetEffects;
        PrizePanelAvatar.OnInitPrizeHandler -= ResetEffects;
        CoinsPanelScript.OnInitGiftAnimation -= ResetEffects;
        MagnetoScript.OnPreStart -= SetEffect;
    }


    private void SetEffect(MagnetoScript magneto)
    {
        _mainCameraOryginBackground = _mainCamera.backgroundColor;
        _skyColorOrygin = RenderSettings.ambientSkyColor;
        _equatorColorOrygin = RenderSettings.ambientEquatorColor;

        // Keyed on the avatar name saved in GameStateSingleton, not on which avatar object is
        // present.
        switch (_avatar.GetAvatarEffect(GameStateSingleton.Instance.GetCurrentAvatar()))
        {
            case Effect.SadNovember:
                SadNovember();
                break;

            case Effect.MeryChristmas:
                MerryChristmas();
                break;

            case Effect.ScaryNight:
                ScaryNight();
                break;

            case Effect.OldMovie:
                OldMovie();
                break;

            case Effect.Football:
                Football();
                break;

            case Effect.SwimmingPool:
                SwimmingPool();
                break;

            case Effect.GrayScale:
                GrayScale();
                break;

            case Effect.Bowling:
                Bowling();
                break;

            default:
                None();
                break;
        }
    }


    /// <summary>
    /// Restores the same baseline as None(): particles stopped, scene light and fog on, saved
    /// colors, magneto light and noise off, default textures by index.
    /// </summary>
    private void ResetEffects()
    {
        _rain.Stop();
        _snow.Stop();
        _lightsOnScene.GetComponent<Light>().enabled = true;
        _mainCamera.backgroundColor = _mainCameraOryginBackground;
        RenderSettings.ambientEquatorColor = _equatorColorOrygin;
        RenderSettings.ambientSkyColor = _skyColorOrygin;
        RenderSettings.fog = true;
        _magnetoLight.enabled = false;
        _screenNoise.enabled = false;

        // Textures are set on the referenced Material objects themselves, so every renderer
        // sharing one of them changes together.
        _materials[0]._material.mainTexture = _textures[0]._texture;
        _materials[1]._material.mainTexture = _textures[1]._texture;
        _materials[2]._material.mainTexture = _textures[2]._texture;
    }

    /// <summary>
    /// Same steps as ResetEffects, so an avatar without an effect does not inherit a previous one.
    /// </summary>
    private void None()
    {
        _rain.Stop();
        _snow.Stop();
        _lightsOnScene.GetComponent<Light>().enabled = true;
        _mainCamera.backgroundColor = _mainCameraOryginBackground;
        RenderSettings.ambientEquatorColor = _equatorColorOrygin;
        RenderSettings.ambientSkyColor = _skyColorOrygin;
        RenderSettings.fog = true;
        _magnetoLight.enabled = false;
        _screenNoise.enabled = false;

        _materials[0]._material.mainTexture = _textures[0]._texture;
        _materials[1]._material.mainTexture = _textures[1]._texture;
        _materials[2]._material.mainTexture = _textures[2]._texture;
    }

    /// <summary>
    /// Changes only the camera background. Particles, lights, fog, noise and textures stay as they
    /// were, so it depends on an earlier reset for those.
    /// </summary>
    private void GrayScale()
    {
        _mainCamera.backgroundColor = Color.gray;
    }

    /// <summary>
    /// Rain on and snow off; everything else returns to the baseline, including default textures.
    /// </summary>
    private void SadNovember()
    {
        _rain.Play();
        _snow.Stop();
        _lightsOnScene.GetComponent<Light>().enabled = true;
        _mainCamera.backgroundColor = _mainCameraOryginBackground;
        RenderSettings.ambientEquatorColor = _equatorColorOrygin;
        RenderSettings.ambientSkyColor = _skyColorOrygin;
        RenderSettings.fog = true;
        _magnetoLight.enabled = false;
        _screenNoise.enabled = false;

        _materials[0]._material.mainTexture = _textures[0]._texture;
        _materials[1]._material.mainTexture = _textures[1]._texture;
        _materials[2]._material.mainTexture = _textures[2]._texture;
    }

    /// <summary>
    /// Snow on and rain off; everything else returns to the baseline.
    /// </summary>
    private void MerryChristmas()
    {
        _snow.Play();
        _rain.Stop();
        _lightsOnScene.GetComponent<Light>().enabled = true;
        _mainCamera.backgroundColor = _mainCameraOryginBackground;
        RenderSettings.ambientEquatorColor = _equatorColorOrygin;
        RenderSettings.ambientSkyColor = _skyColorOrygin;
        RenderSettings.fog = true;
        _magnetoLight.enabled = false;
        _screenNoise.enabled = false;

        _materials[0]._material.mainTexture = _textures[0]._texture;
        _materials[1]._material.mainTexture = _textures[1]._texture;
        _materials[2]._material.mainTexture = _textures[2]._texture;
    }

    /// <summary>
    /// Dark scene: scene light and fog off, near-black background and ambient colors, magneto light
    /// on, default textures.
    /// </summary>
    private void ScaryNight()
    {
        _snow.Stop();
        _rain.Stop();
        _lightsOnScene.GetComponent<Light>().enabled = false;
        _mainCamera.backgroundColor = new Color(0.1f, 0.1f, 0.1f);
        RenderSettings.ambientEquatorColor = Color.black;
        RenderSettings.ambientSkyColor = new Color(0.2f, 0.2f, 0.2f);
        RenderSettings.fog = false;
        _magnetoLight.enabled = true;
        _screenNoise.enabled = false;

        _materials[0]._material.mainTexture = _textures[0]._texture;
        _materials[1]._material.mainTexture = _textures[1]._texture;
        _materials[2]._material.mainTexture = _textures[2]._texture;
    }

    /// <summary>
    /// Baseline with the screen noise effect switched on.
    /// </summary>
    private void OldMovie()
    {
        _rain.Stop();
        _snow.Stop();
        _lightsOnScene.GetComponent<Light>().enabled = true;
        _mainCamera.backgroundColor = _mainCameraOryginBackground;
        RenderSettings.ambientEquatorColor = _equatorColorOrygin;
        RenderSettings.ambientSkyColor = _skyColorOrygin;
        RenderSettings.fog = true;
        _magnetoLight.enabled = false;
        _screenNoise.enabled = true;

        _materials[0]._material.mainTexture = _textures[0]._texture;
        _materials[1]._material.mainTexture = _textures[1]._texture;
        _materials[2]._material.mainTexture = _textures[2]._texture;
    }

    /// <summary>
    /// For each material named Road, Corner or Bridge, assigns the texture with the matching Soccer
    /// name. Names compare exactly and case-sensitively, and the last matching texture wins. A
    /// material with no match keeps its current texture, which may still belong to a previous
    /// theme.
    /// </summary>
    private void Football()
    {
        for (int j = 0; j < _materials.Count; j++)
        {
            if (_materials[j]._materialName == "Road")
            {
                for (int i = 0; i < _textures.Count; i++)
                {
                    if (_textures[i]._textureName == "SoccerRoad")
                    {
                        _materials[j]._material.mainTexture = _textures[i]._texture;
                    }
                }
            }

            if (_materials[j]._materialName == "Corner")
            {
                for (int i = 0; i < _textures.Count; i++)
                {
                    if (_textures[i]._textureName == "SoccerCorner")
                    {
                        _materials[j]._material.mainTexture = _textures[i]._texture;
                    }
                }
            }

            if (_materials[j]._materialName == "Bridge")
            {
                for (int i = 0; i < _textures.Count; i++)
                {
                    if (_textures[i]._textureName == "SoccerBridge")
                    {
                        _materials[j]._material.mainTexture = _textures[i]._texture;
                    }
                }
            }
        }

        // Resets the rest of the scene to the baseline without touching the textures just set.
        _rain.Stop();
        _snow.Stop();
        _lightsOnScene.GetComponent<Light>().enabled = true;
        _mainCamera.backgroundColor = _mainCameraOryginBackground;
        RenderSettings.ambientEquatorColor = _equatorColorOrygin;
        RenderSettings.ambientSkyColor = _skyColorOrygin;
        RenderSettings.fog = true;
        _magnetoLight.enabled = false;
        _screenNoise.enabled = false;
    }

    /// <summary>
    /// Same name matching as Football, using the Bowl textures.
    /// </summary>
    private void Bowling()
    {
        for (int j = 0; j < _materials.Count; j++)
        {
            if (_materials[j]._materialName == "Road")
            {
                for (int i = 0; i < _textures.Count; i++)
                {
                    if (_textures[i]._textureName == "BowlRoad")
                    {
                        _materials[j]._material.mainTexture = _textures[i]._texture;
                    }
                }
            }

            if (_materials[j]._materialName == "Corner")
            {
                for (int i = 0; i < _textures.Count; i++)
                {
                    if (_textures[i]._textureName == "BowlCorner")
                    {
                        _materials[j]._material.mainTexture = _textures[i]._texture;
                    }
                }
            }

            if (_materials[j]._materialName == "Bridge")
            {
                for (int i = 0; i < _textures.Count; i++)
                {
                    if (_textures[i]._textureName == "BowlBridge")
                    {
                        _materials[j]._material.mainTexture = _textures[i]._texture;
                    }
                }
            }
        }

        _rain.Stop();
        _snow.Stop();
        _lightsOnScene.GetComponent<Light>().enabled = true;
        _mainCamera.backgroundColor = _mainCameraOryginBackground;
        RenderSettings.ambientEquatorColor = _equatorColorOrygin;
        RenderSettings.ambientSkyColor = _skyColorOrygin;
        RenderSettings.fog = true;
        _magnetoLight.enabled = false;
        _screenNoise.enabled = false;
    }

    /// <summary>
    /// Same name matching as Football, using the SwimmingPool textures. Names compare exactly, so
    /// the texture entries must use these spellings, case included.
    /// </summary>
    private void SwimmingPool()
    {

        for (int j = 0; j < _materials.Count; j++)
        {
            if (_materials[j]._materialName == "Road")
            {
                for (int i = 0; i < _textures.Count; i++)
                {
                    if (_textures[i]._textureName == "SwimmingPoolRoad")
                    {
                        _materials[j]._material.mainTexture = _textures[i]._texture;
                    }
                }
            }

            if (_materials[j]._materialName == "Corner")
            {
                for (int i = 0; i < _textures.Count; i++)
                {
                    if (_textures[i]._textureName == "SwimmingPoolCorner")
                    {
                        _materials[j]._material.mainTexture = _textures[i]._texture;
                    }
                }
            }

            if (_materials[j]._materialName == "Bridge")
            {
                for (int i = 0; i < _textures.Count; i++)
                {
                    if (_textures[i]._textureName == "SwimmingpoolBridge")
                    {
                        _materials[j]._material.mainTexture = _textures[i]._texture;
                    }
                }
            }
        }
        _rain.Stop();
        _snow.Stop();
        _lightsOnScene.GetComponent<Light>().enabled = true;
        _mainCamera.backgroundColor = _mainCameraOryginBackground;
        RenderSettings.ambientEquatorColor = _equatorColorOrygin;
        RenderSettings.ambientSkyColor = _skyColorOrygin;
        RenderSettings.fog = true;
        _magnetoLight.enabled = false;
        _screenNoise.enabled = false;

    }
}
