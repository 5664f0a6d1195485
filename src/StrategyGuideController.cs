/*
 * Shows the strategy guide for one level: a screenshot, localized time, top text and task lines,
 * per-hint screen frames, and arrows that step between levels. Init opens the panel and builds the
 * level menu on first use only, and InitLevelStructure does the per-level work. InitLevelStructure
 * hides the previous level's frame, rebuilds StrategyGuideStructure, fills the texts, starts
 * loading the screenshot and passes the level on to the hint panel. _currentInitedLevel is shared
 * by every handler: the arrows, hint selection and the level menu all act on it. Level numbers are
 * 1-based, and SreenFrames is indexed with level minus one.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using TimeManagerEngine;

public class StrategyGuideController : MonoBehaviour
{
    public static StrategyGuideController Instance;
    public string    LevelTitleText       ;
	[SerializeField]
    public HintPanelController HintPanelControllerRef;
    public HintLayoutElement HintElementPrefab;
    public List<SGSreenFrames>              SreenFrames      = new List<SGSreenFrames>();
    public Transform                        GameScreenRef       ;
    private bool                            _isZoomed        ;
    public Sprite                           []ZoomIcons         ;
    public Image                            ZoomIconRef      ;
    public Text                 LevelText       ;
    public Text                 TimeText       ;
    public Text                 TopText       ;
    public Text                 [] TasksTextArr;
    public Text                 [] SpareTasksTextArr;

    public Button               LeftArrow       ;
    public Button               RightArrow      ;
    
    public StrategyGuideStructure SGStructure;
    public SGLevelsMenu          LevelsMenu;
    private int                  _currentInitedLevel;

    public void Init(int levelNumber)
    {
        this.gameObject.SetActive(true);
        // The level menu is built only while no instance has been registered, so later calls to
        // Init skip it.
        if (Instance == null)
        {
            InitLevelMenu();
        }
        Instance = this;
        InitLevelStructure(levelNumber);
    }

    private void InitLevelMenu()
    {
        LevelsMenu.InitMenu();
    }

    public void InitLevelStructure(int initLevel)
    {
        SGStructure = new StrategyGuideStructure(initLevel);
        
        // Hides the frame of the previously shown level. A value of zero means no level has been
        // shown yet, so there is nothing to hide.
        if (SreenFrames.Count >= _currentInitedLevel && _currentInitedLevel != 0)
            SreenFrames[_currentInitedLevel - 1].gameObject.SetActive(false);

        // This must be set before LoadScreen starts, because the coroutine builds the image file
        // name from it.
        _currentInitedLevel = initLevel;
        LevelText.text = LocalizationManager.GetLocalizedString("game_txt_level") + " " +initLevel;

        if (initLevel == 1)
            LeftArrow.interactable = false;
        else
            LeftArrow.interactable = true;

        // Example: MaxAvailableLevel 50 and MaxAvailableLevelBonus 3 leave the right arrow enabled
        // up to level 52, so level 53 is the last one reachable. Below level 50, the arrow stops
        // at the highest level available.
        if (initLevel < Player.I.MaxAvailableLevel)
        {
            RightArrow.interactable = true;
        }
        else if (Player.I.MaxAvailableLevel == 50 && initLevel <= Player.I.MaxAvailableLevelBonus + 50 - 1)
            RightArrow.interactable = true;
        else
            RightArrow.interactable = false;

        TimeText.text = SGStructure.SGTime;
        TopText.text = SGStructure.SGTop;
        // On desktop platforms the coroutine never yields, so the sprite is already set when
        // StartCoroutine returns.
        StartCoroutine(LoadScreen());
        // Hides every task line. The loop below turns on again only as many as this level has, so
        // TasksTextArr and SpareTasksTextArr need at least SGTasks.Count entries.
        ClearOldStructure();

        for (int i = 0; i < SGStructure.SGTasks.Count; i++)
        {
            TasksTextArr[i].text = SGStructure.SGTasks[i];
            SpareTasksTextArr[i].text = SGStructure.SGTasks[i];
            TasksTextArr[i].gameObject.SetActive(true);

            // Forces a layout pass so cachedTextGenerator holds the wrapped lines of the text just
            // assigned.
            Canvas.ForceUpdateCanvases();
            // Counts the characters on the last wrapped line. Example: a 40-character text whose
            // last line starts at index 36 leaves 4 characters, so the spare text is shown in
            // place of the main one.
            if (TasksTextArr[i].text.Length - TasksTextArr[i].cachedTextGenerator.lines[TasksTextArr[i].cachedTextGenerator.lineCount - 1].startCharIdx <= 6)
            {
                TasksTextArr[i].enabled = false;
                SpareTasksTextArr[i].enabled = true;
            }
            else
            {
                TasksTextArr[i].enabled = true;
                SpareTasksTextArr[i].enabled = false;
            }
        }

        // The guard compares against the level just set, then indexes with it. Select(0) starts
        // the level on its first hint frame.
        if (SreenFrames.Count >= _currentInitedLevel)
        {
            SreenFrames[initLevel - 1].gameObject.SetActive(true);
            SreenFrames[initLevel - 1].Select(0);
        }
        
        HintPanelControllerRef.Init(initLevel);

    }

    IEnumerator LoadScreen()
    {
        // Screenshots live in StreamingAssets as LevelsScreen/<level>.png.
        string filename = Path.Combine(Application.streamingAssetsPath, "LevelsScreen/" + _currentInitedLevel + ".png");
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!filename.Contains("://"))
                filename = "file://" + filename;

            WWW www = new WWW(filename);
            yield return www;
            GameScreenRef.GetComponent<Image>().sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
        }
        else
        {
            // The 4x4 size is only a placeholder, since LoadImage resizes the texture to the PNG
            // it decodes.
            Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            byte[] fileData = new byte[fileStream.Length];
            fileStream.Read(fileData, 0, (int)fileStream.Length);
            fileStream.Close();
            texture.LoadImage(fileData);
            GameScreenRef.GetComponent<Image>().sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }

    private void ClearOldStructure()
    {
        for (int i = 0; i < TasksTextArr.Length; i++)
        {
            TasksTextArr[i].gameObject.SetActive(false);
        }
    }

    public void OnCloseBtnClick()
    {
        // Closing from the scene named Game_temp sets the game time scale back to 1.
        if (SceneManager.GetActiveScene().name == "Game_temp")
            AppTimer.Instance.gameTimeScale = 1f;
        this.gameObject.SetActive(false);
    }

    public void OnLeftArrowClick()
    {
        InitLevelStructure(_currentInitedLevel - 1);
        // Arrow clicks run the same rebuild as Init, then lock the arrows for a short time.
        StartCoroutine(WaitForLoadMenu());
    }

    public void OnRightArrowClick()
    {
        InitLevelStructure(_currentInitedLevel + 1);
        StartCoroutine(WaitForLoadMenu());
    }

    public void OnZoomBtnClick()
    {
        if (_isZoomed)
        {
            // Zooming out also resets the position to the centre. Zooming in scales by 3 and keeps
            // the current position.
            GameScreenRef.localScale = Vector3.one;
            GameScreenRef.localPosition = Vector3.zero;
            ZoomIconRef.sprite = ZoomIcons[0];
        }
        else
        {
            GameScreenRef.localScale = new Vector3(3f, 3f, 3f);
            ZoomIconRef.sprite = ZoomIcons[1];
        }
        _isZoomed = !_isZoomed;
    }

    public void OnLevelBtnClick()
    {
        if (LevelsMenu.gameObject.activeSelf)
            LevelsMenu.CloseMenu();
        else
            LevelsMenu.OpenMenu(_currentInitedLevel);
        }

    /// <summary>
    /// Turns off the arrow Button components for 0.2 seconds, so clicks during that time cannot
    /// step again.
    /// </summary>
    private IEnumerator WaitForLoadMenu()
    { 
        LeftArrow.enabled = false;
        RightArrow.enabled = false;
        yield return new WaitForSeconds(0.2f);
        LeftArrow.enabled = true;
        RightArrow.enabled = true;
    }

    public void OnHintSelect(int hintNumber)
    {
        // Forwards the chosen hint to the current level's frame, which switches its highlighted
        // area.
        if (SreenFrames.Count >= _currentInitedLevel)
            SreenFrames[_currentInitedLevel - 1].Select(hintNumber);
    }
}
