/*
 * Drives a sequence of comic panels shown by Animators. ChangeComics closes the current panel and
 * opens the next through the IsOpened bool, and raises a finished event when none is left. While a
 * panel is open the 2D Toolkit UI manager is disabled; closing a panel or changing scene turns it
 * back on. ChangeScene picks the next scene from the player's level progress and loads the Loader
 * scene.
 */
using UnityEngine;
using UnityEngine.Events;
using toolbox;

namespace TimeManagerEngine
{
    public class ComicsController : MonoBehaviour
    {
        #region CONST

        private const string kIsOpenedBoolName = "IsOpened";

        #endregion

        #region PRIVATE_VARIABLES

        [SerializeField]
        private Animator[] m_ComicsObjects;

        [SerializeField]
        private UnityEvent m_OnComicsFinished;

        private int m_CurrentComics;

        #endregion

        #region MONOBEHAVIOUR

        void Awake()
        {
            // Music starts only in scenes whose name contains Comics, and only when an
            // AudioManager instance exists.
            if(Application.loadedLevelName.Contains("Comics") && wqGlobalSingletonBehaviour<AudioManager>.I != null)
                wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_comics);
        }

        #endregion

        #region PUBLIC_METHODS

        public void OpenPanel(Animator targetAnimator)
        {
            if(!targetAnimator.gameObject.activeInHierarchy)
            {
                targetAnimator.gameObject.SetActive(true);
            }

            targetAnimator.SetBool(kIsOpenedBoolName, true);

            if(tk2dUIManager.Instance__NoCreate)
               tk2dUIManager.Instance.enabled = false;
        }

        public void ClosePanel(Animator targetAnimator)
        {
            targetAnimator.SetBool(kIsOpenedBoolName, false);

            if(tk2dUIManager.Instance__NoCreate)
               tk2dUIManager.Instance.enabled = true;
        }

        public void ChangeComics()
        {
            // Index 0 is taken to be the panel already open. With three panels, successive calls
            // close 0 and open 1, close 1 and open 2, then close 2 and raise the finished event.
            // Every later call raises the event again at once.
            if(m_CurrentComics > m_ComicsObjects.Length - 1)
            {
                m_OnComicsFinished.Invoke();
                return;
            }

            ClosePanel(m_ComicsObjects[m_CurrentComics]);

            m_CurrentComics++;

            if(m_CurrentComics > m_ComicsObjects.Length - 1)
            {
                m_OnComicsFinished.Invoke();
                return;
            }

            if(m_CurrentComics < m_ComicsObjects.Length)
            {
                OpenPanel(m_ComicsObjects[m_CurrentComics]);
            }
        }


        public void OnButtonClick()
        {
            wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_btn_click);
        }

        public void ChangeScene()
        {
            // The listed levels, and a player who has only level 1 available, return to the
            // MetaMap; all others go on to Game_temp.
            if (Player.I.MaxAvailableLevel == 1 ||
               Player.I.CurrentLevel == 14 ||
               Player.I.CurrentLevel == 25 ||
               Player.I.CurrentLevel == 26 ||
               Player.I.CurrentLevel == 32 ||
               Player.I.CurrentLevel == 49 
               )
               {
                Player.I.NextScene = "MetaMap";
            }
                else
                {
                Player.I.NextScene = "Game_temp";
            }
            // The UI manager is re-enabled here because a panel may still be open when the scene
            // changes.
            if (tk2dUIManager.Instance__NoCreate)
                tk2dUIManager.Instance.enabled = true;
            Application.LoadLevel("Loader");
        }

        #endregion
    }
}
