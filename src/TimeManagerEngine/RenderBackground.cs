/*
 * Holds camera, quad and background references but deactivates its own object whenever it becomes
 * enabled.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class RenderBackground : MonoBehaviour
    {
        public tk2dCamera mainCamera;
        public Transform quadTransform;
        public GameObject standaloneBackground;

        void OnEnable() {
            gameObject.SetActive(false);
        }

    }
}
