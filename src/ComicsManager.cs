/*
 * Runs a comics scene as a series of ComicsList objects. The Next button advances the current
 * list, and each finished list opens the next. After the last list, or a Skip click, the player
 * moves on through the Loader scene.
 */
using UnityEngine;
using TimeManagerEngine;

public class ComicsManager : MonoBehaviour
{
    public static ComicsManager Instance;

    public int ComicsID;
    
    public ComicsList[] ComicsLists;
    private int _currentListNumber = 0;

    void Awake()
    {
        Instance = this;
        wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_comics);
    }

    public void OnBtnNextClick() {
        
        wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_btn_click);
        // Once all lists are done the index equals their count, so further Next clicks only play
        // the click sound.
        if (_currentListNumber < ComicsLists.Length)
        {
            ComicsLists[_currentListNumber].GoToNextDescription();
        }
	}
    public void OnBtnSkipClick() {

        wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_btn_click);
        CloseComicsScene();
    }

    public void GoToNextList()
    {
        ++_currentListNumber;
        if(_currentListNumber < ComicsLists.Length)
        {
            OpenNextList();
        }
        else
        {
            CloseComicsScene();
        }
    }

    private void OpenNextList()
    {
        ComicsLists[_currentListNumber - 1].HidePrevDescription();
        ComicsLists[_currentListNumber].gameObject.SetActive(true);
        ComicsLists[_currentListNumber].ShowNextDescription();
    }

    private void CloseComicsScene()
    {
        // Returns to the MetaMap when only level 1 is available or the current level is 100;
        // otherwise continues to Game_temp.
        if (Player.I.MaxAvailableLevel == 1 ||
            Player.I.CurrentLevel == 100)
        {
            Player.I.NextScene = "MetaMap";
        }
        else
        {
            Player.I.NextScene = "Game_temp";
        }
            Application.LoadLevel("Loader");
    }

}
