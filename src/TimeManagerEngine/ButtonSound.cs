/*
 * Plays a configurable sound through AudioManager whenever the tk2dUIItem on the same object is
 * clicked. The object must carry a tk2dUIItem, or Awake throws.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class ButtonSound : MonoBehaviour 
    {
        tk2dUIItem item;
    
        public AudioClipId SoundID = AudioClipId.sound_btn_click;
        
        private void Awake() 
        {
            item = GetComponent<tk2dUIItem>();
            item.OnClick += OnClick;
        }
        
        private void OnClick()
        {
            wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(SoundID);
        }

    }
}
