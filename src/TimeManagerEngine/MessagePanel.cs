/*
 * OK dialog that reads its title, body and OK callback from static GUIPanelsParams fields.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class MessagePanel : wqWindowCustomClip
    {
        [SerializeField]
        private tk2dTextMesh textTitle;
        [SerializeField]
        private tk2dTextMesh textBody;
        
        protected override void OnStartShow()
        {
            // Texts are read when the window starts showing, so they must be set beforehand.
            textTitle.text = GUIPanelsParams.messageTitle;
            textTitle.Commit();
            textBody.text = GUIPanelsParams.messageBody;
            textBody.Commit();
            base.OnStartShow();
        }

        public void OnButtonClick_Ok()
        {
            // An OK callback replaces the default action, which just hides the window.
            if (GUIPanelsParams.OnMessageOk != null)
            {
                GUIPanelsParams.OnMessageOk();
            }
            else
            {
                MainMenuManager.Instance.windowManager.HideWnd(this);
            }
        }
    }
}
