/*
 * Yes/No dialog that reads its title, body and both callbacks from static GUIPanelsParams fields.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class ConfirmPanel : wqWindowCustomClip
    {
        [SerializeField]
        private tk2dTextMesh textTitle;
        [SerializeField]
        private tk2dTextMesh textBody;
       
        protected override void OnStartShow()
        {
            // Texts are read from GUIPanelsParams when the window starts showing, so callers must
            // set them before showing it.
            textTitle.text = GUIPanelsParams.confirmTitle;
            textTitle.Commit();
            textBody.text = GUIPanelsParams.confirmBody;
            textBody.Commit();
            base.OnStartShow();
        }
        
        public void OnButtonClick_Yes()
        {
            // When a Yes callback is set, closing the window is left to that callback. Without
            // one, the button just hides the window through MainMenuManager's window manager.
            if (GUIPanelsParams.OnConfirmYes != null)
            {
                GUIPanelsParams.OnConfirmYes();
            }
            else
            {
                MainMenuManager.Instance.windowManager.HideWnd(this);
            }
        }

        public void OnButtonClick_No()
        {
            // Same rule as Yes: a No callback replaces the default hide.
            if (GUIPanelsParams.OnConfirmNo != null)
            {
                GUIPanelsParams.OnConfirmNo();
            }
            else
            {
                MainMenuManager.Instance.windowManager.HideWnd(this);
            }
        }
    }
}
