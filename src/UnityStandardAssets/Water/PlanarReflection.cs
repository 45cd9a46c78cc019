using UnityEngine;

namespace UnityStandardAssets.Water
{
    /// <summary>
    /// Renders what the water mirrors for each camera that draws a tile, into the shared material's
    /// _ReflectionTex.
    /// </summary>
    [RequireComponent(typeof(WaterBase))]
    [ExecuteInEditMode]
    public class PlanarReflection : MonoBehaviour
    {
        private Camera m_ReflectionCamera;

        // A reflection's render reaches the tiles again, so only one reflection renders at a time.
        private static bool s_InsideRendering;

        public void WaterTileBeingRendered(Transform tr, Camera currentCam)
        {
            if (s_InsideRendering)
                return;

            if (!m_ReflectionCamera)
            {
                m_ReflectionCamera = new GameObject("Reflection Camera").AddComponent<Camera>();
                m_ReflectionCamera.targetTexture = new RenderTexture(256, 256, 16);
            }

            // Mirrored in the water plane, which runs through the tile and faces up.
            Vector3 pos = currentCam.transform.position, forward = currentCam.transform.forward;
            m_ReflectionCamera.transform.position = pos - 2 * Vector3.Dot(pos - tr.position, Vector3.up) * Vector3.up;
            m_ReflectionCamera.transform.forward = forward - 2 * Vector3.Dot(forward, Vector3.up) * Vector3.up;

            s_InsideRendering = true;
            m_ReflectionCamera.Render();
            s_InsideRendering = false;

            GetComponent<WaterBase>().sharedMaterial.SetTexture("_ReflectionTex", m_ReflectionCamera.targetTexture);
        }
    }
}
