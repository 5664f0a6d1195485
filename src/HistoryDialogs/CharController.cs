/*
 * Fills a dialog character panel with a replica's text and an optional interlocutor icon. When
 * rescaling is on, it sets the character sprite's scale and local position from the main camera's
 * aspect ratio. The OK button is passed on to the dialog manager.
 */
using UnityEngine;

namespace HistoryDialogs
{
    public class CharController : MonoBehaviour
    {
        public tk2dTextMesh Label;
        public tk2dSprite InterlocutorIcon;

        public tk2dSprite Char;
        public bool IsNeedRescale;

        public Vector3 Scale34;
        public Vector3 Scale1610;

        public Vector3 Position34;
        public Vector3 Position1610;

        public void Init( string replicaText, string interlocutorIcon = null )
        {
            Label.text = replicaText;
            if ( interlocutorIcon != null )
            {
                InterlocutorIcon.SetSprite( DialogsManager.Instance.MiniIconsCollections, interlocutorIcon );
            }
            if ( IsNeedRescale )
            {
                // Aspects below 1.34 (4:3 is about 1.33) use the 34 values, and aspects up to 1.6
                // (16:10) use the 1610 values. Wider screens, such as 16:9 at about 1.78, keep the
                // sprite's own scale and position.
                if ( Camera.main.aspect < 1.34f )
                {
                    Char.scale = Scale34;
                    Char.transform.localPosition = Position34;
                }
                else if ( Camera.main.aspect <= 1.6f )
                {
                    Char.scale = Scale1610;
                    Char.transform.localPosition = Position1610;
                }
            }
        }

        public void OnBtnOkClick()
        {
            DialogsManager.Instance.OnBtnOkClick();
        }

    }
}
