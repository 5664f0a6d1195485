/*
 * The map of levels and the comics scenes, as their scene files would hold them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static GameStart.Kit;

namespace GameStart
{
    using TimeManagerEngine;

    public static partial class Scenes
    {
        /// <summary>
        /// Bonus spots follow the common levels on the map. With this at 10, loop values
        /// LevelsCount+1 to LevelsCount+10 become BonusLevel1 to BonusLevel10.
        /// </summary>
        public const int BonusLevels = 10;

        /// <summary>
        /// Each scene name is tied to the method below that builds that scene.
        /// </summary>
        static void RegisterMapScenes()
        {
            Engine.RegisterScene("MetaMap", MetaMap);
            Engine.RegisterScene("StartComics", StartComics);
            Engine.RegisterScene("FinalComics", FinalComics);
            Engine.RegisterScene("ControllerComics", ControllerComics);
            Engine.RegisterScene("ListComics", ListComics);
        }

        static void MetaMap()
        {
            Camera();
            var root = Obj("MetaMap");
            var map = root.AddComponent<MetaMapManager>();
            Button("PlayLevel", root, map, "OnButtonPlay_Click");
            var windows = Windows();
            Settings(windows);
            Confirm(windows);
            // A single loop builds both kinds of spot. For example, with LevelsCount at 20, level
            // 23 is a bonus with number 3, so its object is named BonusLevel3 and its button gets
            // levelNum 3.
            for (int level = 1; level <= Player.LevelsCount + BonusLevels; level++)
            {
                bool bonus = level > Player.LevelsCount;
                int number = bonus ? level - Player.LevelsCount : level;
                var go = Obj((bonus ? "BonusLevel" : "Level") + number, root);
                go.AddComponent<tk2dUIItem>();
                go.AddComponent<tk2dUIHoverItem>();
                var button = go.AddComponent<MapLevelButton>();
                button.levelNum = number;
                button.LevelType = bonus ? LevelsModeEnum.bonusLevels : LevelsModeEnum.Common;
                // Only bonus spots get CheckBuildProperties, set to the bonus-levels property
                // type.
                if (bonus) go.AddComponent<CheckBuildProperties>().PropertiesType = CheckBuildProperties.PropertiesTypeEnum.BonuseLevels;
                button.mapButtonAtlas = Atlas;
                button.buttonSprite = Make<tk2dSprite>("Spot", go);
                button.LevelNumber = Text("Number", go, number.ToString());
                button.starsGroup = Obj("Stars", go);
                // Star1 to Star3 are made in order under the Stars group, so index 0 holds Star1.
                button.stars = Enumerable.Range(1, 3).Select(i => Obj("Star" + i, button.starsGroup)).ToArray();
                // Landmarks come only for common levels that are multiples of 5 (5, 10, 15 and so
                // on), and each is named by its level.
                if (!bonus && level % 5 == 0)
                {
                    var env = Obj("Landmark" + level, root).AddComponent<MapEnvironmentObject>();
                    env.levelNum = level;
                    env.anim = Animation(env.gameObject, ("appear", 1f));
                    // The single clip, "appear", is made the animation's current clip.
                    env.anim.clip = env.anim.clips[0];
                }
            }
            // Every top-level object except the one named Globals is handed to Fill.
            Fill(Engine.AllObjects().Where(o => o.transform.parent == null && o.name != "Globals"));
        }

        /// <summary>The start comics: panels scrolled by Next, then on to the map through Loader.</summary>
        static void StartComics()
        {
            Camera();
            var root = Obj("Comics");
            var comics = root.AddComponent<ComicsManager>();
            var windows = Windows();
            Set(comics, "windowManager", windows);
            NewPlayer(windows);
            Set(comics, "bottomPanelAnim", Animation(Obj("BottomPanel", root), ("bottom_panel_show", 0.5f), ("bottom_panel_hide", 0.5f)));
            Set(comics, "shadowScene", Make<tk2dSprite>("Shadow", root, false));
            var holder = Obj("Panels", root);
            Set(comics, "panelsHolder", holder);
            var panels = Enumerable.Range(1, 4).Select(i =>
            {
                var panel = Obj("ComicsPanel" + i, holder);
                // Panels are laid out 1600 units apart on x, so panel 1 sits at 0 and panel 4 at
                // 4800.
                panel.transform.localPosition = new Vector3((i - 1) * 1600, 0, 0);
                // The localization keys run from comics_start_1 to comics_start_4, one per panel.
                Text("ComicsText" + i, panel, LocalizationManager.GetLocalizedString("comics_start_" + i));
                return panel;
            }).ToArray();
            Set(comics, "panels", panels);
            Button("Next", root, comics, "OnButton_Next");
            // Unlike MetaMap, only the comics root and the windows object are handed to Fill.
            Fill(new[] { root, windows.gameObject });
        }

        /// <summary>The final comics: scenes switched with the fader's events, then back to the map.</summary>
        static void FinalComics()
        {
            Camera();
            var root = Obj("FinalComics");
            var switcher = root.AddComponent<ScenesSwitcher>();
            // A click anywhere on the root's button goes to the switcher's OnClick.
            root.AddComponent<UnityEngine.UI.Button>().onClick.AddListener(switcher.OnClick);
            switcher.AnimRef = Obj("Fader", root).AddComponent<Animator>();
            // The Start clip carries an OnFader event halfway through its one second, and the Exit
            // clip carries OnExitFader at its end.
            switcher.AnimRef.clips.Add(Clip("Start", 1f, (0.5f, "OnFader")));
            switcher.AnimRef.clips.Add(Clip("Exit", 1f, (1f, "OnExitFader")));
            // The events component on the fader is given the switcher, so the fader's clip events
            // can reach it.
            switcher.AnimRef.gameObject.AddComponent<FaderAnimEvents>().ScenesSwitcherRef = switcher;
            switcher.ScenesArr = Enumerable.Range(1, 3).Select(i =>
            {
                // The third argument is true only for ComicsScene1.
                var scene = Obj("ComicsScene" + i, root, i == 1);
                var text = Make<UnityEngine.UI.Text>("FinalText" + i, scene);
                text.text = LocalizationManager.GetLocalizedString("comics_final_" + i);
                return scene;
            }).ToArray();
        }

        /// <summary>Comics panels opened and closed by their animators, then on through Loader.</summary>
        static void ControllerComics()
        {
            Camera();
            var root = Obj("ComicsController");
            var controller = root.AddComponent<ComicsController>();
            var animators = Enumerable.Range(1, 3).Select(i =>
            {
                var panel = Obj("ComicsPanel" + i, root, i == 1);
                var animator = panel.AddComponent<Animator>();
                // IsOpened starts true only on the first panel, matching the true flag Obj is
                // given for it.
                animator.SetBool("IsOpened", i == 1);
                Text("ComicsText" + i, panel, LocalizationManager.GetLocalizedString("comics_level_" + i));
                return animator;
            }).ToArray();
            // Set assigns the controller's fields by their names.
            Set(controller, "m_ComicsObjects", animators);
            var finished = new UnityEngine.Events.UnityEvent();
            // When the comics finish, the event calls ChangeScene.
            finished.AddListener(controller.ChangeScene);
            Set(controller, "m_OnComicsFinished", finished);
            // The button is wired to both OnButtonClick and ChangeComics on the same controller.
            UIButton("ComicsNext", root, controller.OnButtonClick, controller.ChangeComics);
        }

        /// <summary>Comics as lists of descriptions, with Next and Skip.</summary>
        static void ListComics()
        {
            Camera();
            var root = Obj("ComicsManager");
            // The global:: prefix names the ComicsManager of the global namespace, so a same-named
            // type in GameStart or TimeManagerEngine can't be picked instead.
            var manager = root.AddComponent<global::ComicsManager>();
            manager.ComicsLists = Enumerable.Range(1, 2).Select(i =>
            {
                // Two lists are built, and only ComicsList1 gets a true third argument.
                var list = Obj("ComicsList" + i, root, i == 1).AddComponent<ComicsList>();
                list.DescriptionText = Enumerable.Range(1, 3).Select(j =>
                {
                    // Names run Description1_1 to Description2_3, giving six animators in all,
                    // each with a Show and a Hide clip of half a second.
                    var animator = Obj("Description" + i + "_" + j, list.gameObject).AddComponent<Animator>();
                    animator.clips.Add(new AnimationClip("Show", 0.5f));
                    animator.clips.Add(new AnimationClip("Hide", 0.5f));
                    return animator;
                }).ToArray();
                return list;
            }).ToArray();
            // Each pair names a button object and the manager method it calls.
            Buttons(manager, ("ComicsNext", "OnBtnNextClick"), ("ComicsSkip", "OnBtnSkipClick"));
        }
    }
}
