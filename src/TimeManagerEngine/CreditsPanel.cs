/*
 * Credits window whose OK button returns to the settings window.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class CreditsPanel : wqWindowCustomClip
    {
        public void OnButtonOk_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("SettingsPanel");
        }
        
    }
}
