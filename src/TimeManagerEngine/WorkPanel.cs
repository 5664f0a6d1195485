/*
 * Shows a countdown label using only the seconds field plus one, padded to two digits; for
 * example, 4 seconds shows "05".
 */
using UnityEngine;
using System;

namespace TimeManagerEngine
{
    public class WorkPanel : MonoBehaviour
    {
        [SerializeField]
        private tk2dTextMesh timerLabel;

        public void UpdateTimer(TimeSpan t)
        {
            timerLabel.text = string.Format("{1:D2}", t.Minutes, t.Seconds + 1);

        }
    }
}
