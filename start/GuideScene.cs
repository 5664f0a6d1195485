/*
 * The parts of the main menu and the level that open from their windows: the strategy guide and the
 * extras.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GameStart.Kit;

namespace GameStart
{
    using TimeManagerEngine;

    public static partial class Scenes
    {
        static Text UIText(string name, GameObject parent, int charsPerLine = 40)
        {
            var text = Make<Text>(name, parent);
            text.charsPerLine = charsPerLine;
            return text;
        }

        /// <summary>The strategy guide window: level texts, the level's screen, hints with their frames, the levels menu.</summary>
        static StrategyGuideController Guide()
        {
            var go = Obj("StrategyGuide", null, false);
            var guide = go.AddComponent<StrategyGuideController>();
            guide.LevelText = UIText("GuideLevel", go);
            guide.TimeText = UIText("GuideTime", go);
            guide.TopText = UIText("GuideTop", go);
            guide.TasksTextArr = Enumerable.Range(1, 6).Select(i => UIText("GuideTask" + i, go, 30)).ToArray();
            guide.SpareTasksTextArr = Enumerable.Range(1, 6).Select(i => { var t = UIText("GuideSpareTask" + i, go, 60); t.enabled = false; return t; }).ToArray();
            guide.LeftArrow = UIButton("GuideLeft", go, guide.OnLeftArrowClick);
            guide.RightArrow = UIButton("GuideRight", go, guide.OnRightArrowClick);
            UIButton("GuideClose", go, guide.OnCloseBtnClick);
            UIButton("GuideLevels", go, guide.OnLevelBtnClick);
            guide.GameScreenRef = Obj("GuideScreen", go).transform;
            guide.GameScreenRef.gameObject.AddComponent<Image>();
            guide.ZoomIconRef = Make<Image>("GuideZoom", go);
            guide.ZoomIconRef.gameObject.AddComponent<Button>().onClick.AddListener(guide.OnZoomBtnClick);
            guide.ZoomIcons = new[] { Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero), Sprite.Create(new Texture2D(8, 8), new Rect(0, 0, 8, 8), Vector2.zero) };
            guide.ZoomIcons[0].name = "zoom_in";
            guide.ZoomIcons[1].name = "zoom_out";

            var hintPrefab = Engine.Prefab("Hint", p =>
            {
                var hint = p.AddComponent<HintLayoutElement>();
                hint.TextRef = UIText("HintText", p);
                hint.BG = Obj("HintBackground", p, false);
                hint.NormalColor = Color.black;
                hint.SelectColor = Color.green;
                hint.HoverColor = Color.gray;
            }).GetComponent<HintLayoutElement>();
            guide.HintElementPrefab = hintPrefab;
            var hints = Make<HintPanelController>("GuideHints", go);
            hints.HintElementPrefab = hintPrefab;
            hints.Content = new GameObject("GuideHintRows", typeof(RectTransform)).transform;
            hints.Content.SetParent(hints.transform, false);
            guide.HintPanelControllerRef = hints;

            var frames = Make<SGSreenFrames>("GuideFrames1", go);
            frames.FrameGruops = Enumerable.Range(1, 2).Select(i => Make<FrameGruop>("GuideFrameGroup" + i, frames.gameObject, false)).ToList();
            guide.SreenFrames.Add(frames);

            var menu = Make<SGLevelsMenu>("GuideLevelsMenu", go, false);
            menu.StrategyGuideRef = guide;
            menu.Content = Obj("GuideLevelButtons", menu.gameObject).transform;
            menu.ActiveColor = Color.white;
            menu.NonActiveColor = Color.gray;
            menu.SelectedColor = Color.green;
            menu.LevelPanelPrefab = Engine.Prefab("GuideLevel", p =>
            {
                var panel = p.AddComponent<SGLevelPanel>();
                p.AddComponent<Button>().onClick.AddPersistentListener(panel, "OnClick");
                panel.LevelTextRef = UIText("GuideLevelText", p);
                panel.ImageRef = p.AddComponent<Image>();
            }).GetComponent<SGLevelPanel>();
            guide.LevelsMenu = menu;
            return guide;
        }

        static void Extras(wqWindowManager windows, ExtrasPanel extras)
        {
            var credits = Window<CreditsPanel>(windows);
            Make<CreditsCopyright>("CreditsCopyright", credits.gameObject);
            Buttons(credits, ("CreditsOk", "OnButtonOk_Clicked"));
            extras.m_ShowCreditsEvent = new UnityEngine.Events.UnityEvent();
            // The credits are the settings' (their OK changes to the settings): the extras open them from the settings,
            // so that closing the settings returns to the extras.
            var settings = windows.GetComponentsInChildren<SettingsPanel>(true)[0];
            extras.m_ShowCreditsEvent.AddListener(() => { windows.ChangeWndTo("SettingsPanel"); settings.OnButtonCredits_Clicked(); });
            extras.StrategyGuideWindow = Guide();
            var music = Window<MusicPanel>(windows);
            music.ExtrasSongArr = Enumerable.Range(0, 3).Select(i =>
            {
                var song = Make<ExtrasSong>("Song" + (i + 1), music.gameObject);
                Press(song.gameObject, song, "OnBtnSongClick");
                song.ID = i;
                song.SougBtnIcon = Make<tk2dSprite>("SongIcon" + (i + 1), song.gameObject);
                song.SougBtnIcon.SetSprite(Atlas, "play");
                return song;
            }).ToArray();
            Buttons(music, ("MusicBack", "OnBackBtnClick"));
            var art = Window<ArtPanel>(windows);
            Buttons(art, ("ArtLeft", "OnLeftArrowClick"), ("ArtRight", "OnRightArrowClick"), ("ArtBack", "OnBackBtnClick"));
            art.SketchesArr = Enumerable.Range(1, 3).Select(i =>
            {
                var sketch = Make<Sketche>("Sketch" + i, art.gameObject, false);
                sketch.picture = Obj("SketchPicture" + i, sketch.gameObject, false);
                return sketch;
            }).ToArray();
        }
    }
}
