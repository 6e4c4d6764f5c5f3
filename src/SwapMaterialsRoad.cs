/*
 * At Start, gives every mesh and skinned mesh renderer on this object and its active children the
 * same material array. They receive shadows but cast none, which differs from
 * SwapMaterialsInChild, where receiving shadows is turned off.
 */
using UnityEngine;

public class SwapMaterialsRoad : MonoBehaviour
{
    [SerializeField]
    private Material[] _swap;

    void Start()
    {
        MeshRenderer[] _renderers = GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer _renderer in _renderers)
        {
            _renderer.materials = _swap;
            _renderer.receiveShadows    = true;
            _renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        SkinnedMeshRenderer[] _skinnedRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer _renderer in _skinnedRenderers)
        {
            _renderer.materials = _swap;
            _renderer.receiveShadows = true;
            _renderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
    }
}
