/*
 * Each time the panel is enabled, it moves horizontally to sit xOffset world units left of the
 * TimerPanel, keeping its own y and z.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class PanelTutorialLevel4 : MonoBehaviour
    {
        /// <summary>
        /// The offset is in world-space units, because the position is read and written as
        /// transform.position.
        /// </summary>
        public float xOffset = 600.0f;

        void OnEnable()
        {
          Vector3 pos = gameObject.transform.position;
          pos.x = wqLocalSingletonBehaviour<TimerPanel>.I.gameObject.transform.position.x - xOffset;
          gameObject.transform.position = pos ;
        }
    }
}
