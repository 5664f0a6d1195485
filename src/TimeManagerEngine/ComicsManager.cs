/*
 * Plays the comic intro. It fades in from black, scrolls the panels holder one page per Next
 * press, and on the last page fades out and loads the "Loader" scene with the next scene chosen.
 * isAnimate blocks Next while a scroll runs, and currIndex tracks the page being shown. The fade
 * coroutines use Time.deltaTime, while the scroll uses AppTimer's GUI delta.
 */
using UnityEngine;
using System.Collections;
using TimeManagerEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class ComicsManager : wqLocalSingletonBehaviour<ComicsManager>
    {
        [SerializeField]
        private wqWindowManager windowManager;
        [SerializeField]
        private Animation bottomPanelAnim;
        [SerializeField]
        private tk2dSprite shadowScene;

        [SerializeField]
        private GameObject panelsHolder;
        [SerializeField]
        private GameObject[] panels;
        
        [SerializeField]
        private tk2dTextMesh lastTextMesh;

        private int currIndex = 0;

        private bool isAnimate = false;

        private Vector3 currPos = Vector3.zero;
        private Vector3 nextPos = Vector3.zero;
        private Vector3 offPos = Vector3.zero;

        void Start()
        {
            if (panels.Length > 1)
            {
                // The page step is the x gap between the first two panels. With fewer than two
                // panels it stays zero and no scrolling is needed.
                offPos.x = panels[0].transform.localPosition.x - panels[1].transform.localPosition.x;
            }

            AudioManager.I.PlayMusic(AudioClipId.music_comics);
            
            StartCoroutine(FadeIn());
        }    

        public void OnButton_Next()
        {
            if (isAnimate)
            {
                return;
            }

            // On the last page, Next hides all windows and starts the fade-out instead of
            // scrolling.
            if (currIndex >= panels.Length - 1)
            {
                windowManager.HideAll();
                StartCoroutine(FadeOut(0));
            }
            else
            {
                StartCoroutine(IE_Scroll());
            }            
        }

        private IEnumerator IE_Scroll()
        {
            isAnimate = true;
            currIndex++;
            currPos = panelsHolder.transform.localPosition;
            nextPos = currPos + offPos;
            // x decreases by 1600 units per second and is clamped with Max so it lands exactly on
            // nextPos. This requires offPos.x to be zero or negative, meaning panels[1] sits to
            // the right of panels[0].
            while (currPos.x != nextPos.x)
            {
                currPos.x -= 1600f * AppTimer.I.guiDTime;
                currPos.x = Mathf.Max(currPos.x, nextPos.x);
                panelsHolder.transform.localPosition = currPos;
                yield return 0;
            }

            isAnimate = false;
        }

        IEnumerator FadeIn()
        {
            Color col = new Color(0f, 0f, 0f, 1f);
            shadowScene.color = col;
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_show");
            // Alpha drops by 1.5 per second, so the black overlay clears in about 0.67 seconds.
            // After that the overlay is disabled.
            while (col.a > 0f)
            {
                shadowScene.color = col;
                col.a = Mathf.Max(0f, col.a - 1.5f * Time.deltaTime);
                yield return 0; 
            }
            shadowScene.gameObject.SetActive(false);
                    
            // With no selected player id, the new-player window opens once the fade ends.
            if (string.IsNullOrEmpty(Player.Instance.SelectedId))
            {
                windowManager.ShowWnd("NewPlayerPanel");
            }
            
        }

        IEnumerator FadeOut(int mode)
        {
            Color col = new Color(0f, 0f, 0f, 0f);
            shadowScene.gameObject.SetActive(true);
            bottomPanelAnim.Play("bottom_panel_hide");
            // Alpha rises by 2 per second, so the screen is black after about 0.5 seconds, before
            // the scene changes.
            while (col.a < 1f)
            {
                shadowScene.color = col;
                col.a = Mathf.Min(1f, col.a + 2f * Time.deltaTime);                       
                yield return 0;
            }

            // Goes to MetaMap when only level 1 is open or the current level is 49. Otherwise it
            // goes to Game_temp, via the Loader scene.
            if (Player.I.MaxAvailableLevel == 1)
            {
                Player.I.NextScene = "MetaMap";
            }
            else
            {
                if (Player.I.CurrentLevel == 49)
                {
                    Player.I.NextScene = "MetaMap";
                }
                else
                {
                    Player.I.NextScene = "Game_temp";
                }
            }

            Application.LoadLevel("Loader");
        }

    }
}
