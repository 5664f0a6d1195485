/*
 * Runs the rendered camera image through the assigned material with Graphics.Blit. With no
 * material assigned it copies the image unchanged.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class SepiaCameraEffect : MonoBehaviour
    {
        [SerializeField]
        private Material m_SepiaMaterial;

        public void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
            if(m_SepiaMaterial == null)
            {
                Graphics.Blit(source, destination);
                return;
            }
            Graphics.Blit(source, destination, m_SepiaMaterial);
        }
    }
}
