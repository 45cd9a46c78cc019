/*
 * Two water helpers that also run in the editor. SpecularLighting copies a light's forward
 * direction into the water's shared material each frame. WaterTile finds a PlanarReflection and a
 * WaterBase on its parent, or on itself when it has no parent. It tells both whenever a camera is
 * about to render the tile.
 */
using UnityEngine;


namespace UnityStandardAssets.Water
{
    [RequireComponent(typeof(WaterBase))]
    [ExecuteInEditMode]
    public class SpecularLighting : MonoBehaviour
    {
        public Transform specularLight;
        private WaterBase m_WaterBase;
        
        public void Start()
        {
            m_WaterBase = GetComponent<WaterBase>();
        }

        public void Update()
        {
            // Refetched here so Update still finds the component when Start has not assigned it.
            if (!m_WaterBase)
            {
                m_WaterBase = GetComponent<WaterBase>();
            }

            if (specularLight && m_WaterBase.sharedMaterial)
                m_WaterBase.sharedMaterial.SetVector("_WorldLightDir", specularLight.transform.forward);
        }
    }


    [ExecuteInEditMode] // Make mirror live-update even when not in play mode
    public class WaterTile : MonoBehaviour
    {
        public PlanarReflection reflection;
        public WaterBase waterBase;


        public void Start()
        {
            AcquireComponents();
        }


        void AcquireComponents()
        {
            // Fields already set in the inspector are kept; only empty ones are looked up.
            if (!reflection)
            {
                if (transform.parent)
                {
                    reflection = transform.parent.GetComponent<PlanarReflection>();
                }
                else
                {
                    reflection = transform.GetComponent<PlanarReflection>();
                }
            }

            if (!waterBase)
            {
                if (transform.parent)
                {
                    waterBase = transform.parent.GetComponent<WaterBase>();
                }
                else
                {
                    waterBase = transform.GetComponent<WaterBase>();
                }
            }
        }


        public void OnWillRenderObject()
        {
            // Camera.current is the camera rendering this tile, so reflection and water setup can
            // be done per camera.
            if (reflection)
                reflection.WaterTileBeingRendered(transform, Camera.current);
            if (waterBase)
                waterBase.WaterTileBeingRendered(transform, Camera.current);
        }
    }
}
