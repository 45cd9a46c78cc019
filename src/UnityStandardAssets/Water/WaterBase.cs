using UnityEngine;

namespace UnityStandardAssets.Water
{
    /// <summary>
    /// Holds the material that every tile draws with, so what is set on it reaches each tile.
    /// </summary>
    [ExecuteInEditMode]
    public class WaterBase : MonoBehaviour
    {
        public Material sharedMaterial;

        public void WaterTileBeingRendered(Transform tr, Camera currentCam)
        {
            tr.GetComponent<Renderer>().sharedMaterial = sharedMaterial;
        }
    }
}
