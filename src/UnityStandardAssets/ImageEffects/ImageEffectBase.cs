/*
 * Base class for camera image effects. Start turns the component off if the platform lacks image
 * effects or the shader is missing or unsupported. The material property builds a hidden material
 * from the shader on first use, and OnDisable destroys it so the next access builds a new one.
 */
using UnityEngine;
namespace UnityStandardAssets.ImageEffects
{
    [RequireComponent(typeof(Camera))]
    [AddComponentMenu("")]
    public class ImageEffectBase : MonoBehaviour
    {
        protected virtual void Start()
        {
            if (!SystemInfo.supportsImageEffects)
            {
                enabled = false;
                return;
            }
            if (!shader || !shader.isSupported)
                enabled = false;
        }

        protected Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(shader);
                    // HideAndDontSave keeps the material out of the hierarchy and scene saves, so
                    // OnDisable must destroy it by hand.
                    m_Material.hideFlags = HideFlags.HideAndDontSave;
                }
                return m_Material;
            }
        }
        protected virtual void OnDisable()
        {
            if (m_Material)
            {
                DestroyImmediate(m_Material);
            }
        }
        public Shader shader;

        private Material m_Material;
    }
}
