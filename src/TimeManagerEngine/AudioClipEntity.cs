/*
 * A serializable Inspector entry tying an AudioClipId to a clip and a volume multiplier, default
 * 1. AudioManager indexes these entries by Id and scales their volume by the player's setting.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    [System.Serializable]
    public class AudioClipEntity
    {
        [SerializeField]
        private AudioClipId id;

        [SerializeField]
        private AudioClip targetAudioClip;

        [SerializeField]
        private float volume = 1f;

        public AudioClipId Id
        {
            get { return id; }
        }

        public AudioClip TargetAudioClip
        {
            get { return targetAudioClip; }
        }

        public float Volume
        {
            get { return volume; }
        }
    }
}
