// Stand-in for Unity Standard Assets' image effects (not here): a base with a shader and a material made from it; the noise effect is a plain switch.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ImageEffectBase : MonoBehaviour
    {
        public Shader shader;
        Material made;

        protected virtual void Start() { }

        protected Material material => made ?? (made = new Material(shader));
    }

    public class NoiseAndScratches : MonoBehaviour { }
}
