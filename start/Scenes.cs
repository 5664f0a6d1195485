/*
 * The scenes of the game as the engine's scene files would hold them, built from the game's real
 * classes.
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
        /// Scene indices follow this order, because RegisterScene appends each new name to the
        /// scene order and SceneIndex is the name's position there: MainMenu is 0 and Loader 1, so
        /// Application.LoadLevel(0) goes back to the menu and loadedLevel reads 0 while it is up.
        /// Registering a name again replaces its builder but keeps its place.
        /// </summary>
        public static void Register()
        {
            // Only the builder delegate is stored; Engine.LoadScene runs it on every load of that
            // scene inside Engine.Build, so Awake and OnEnable of each component it adds wait
            // until the whole builder has returned. LoadScene on a name not yet registered only
            // logs an error, so Register has to run before the first load.
            Engine.RegisterScene("MainMenu", MainMenu);
            Engine.RegisterScene("Loader", Loader);
            RegisterMapScenes();
            RegisterGameScene();
        }

        /// <summary>The global objects the first scene makes; they stay across loads.</summary>
        static void Globals()
        {
            if (Player.I != null) return;
            var go = Obj("Globals");
            go.AddComponent<Player>();
            var settings = go.AddComponent<ProjectSettings>();
            settings.copyright = "(c) The game's makers. All rights reserved.";
            settings.cursorTexture = new Texture2D(32, 32);
            go.AddComponent<AppTimer>();
            var build = go.AddComponent<BuildProperties>();
            build.NeedTrophies = build.NeedExstrasPanel = build.NeedBonuseLevels = true;
            var audio = go.AddComponent<AudioManager>();
            // Every sound effect gets a 1-second clip, named through ToString after its enum
            // member, e.g. AudioClipId.sound_well gives a clip named "sound_well".
            Set(audio, "soundAudioClipEntities", new[]
            {
                AudioClipId.sound_btn_click, AudioClipId.sound_achievement_earn, AudioClipId.sound_bonus_ready, AudioClipId.sound_clocking,
                AudioClipId.sound_fireman_horn, AudioClipId.sound_fireman_water, AudioClipId.sound_firework, AudioClipId.sound_mission_completed,
                AudioClipId.sound_portal, AudioClipId.sound_produce_crystal, AudioClipId.sound_produce_food, AudioClipId.sound_produce_stone,
                AudioClipId.sound_produce_wood, AudioClipId.sound_task_completed, AudioClipId.sound_well,
            }.Select(id => Entry(id, 1f)).ToList());
            // Music clips are 60 seconds long; this list is assigned directly, while the sound
            // list and gameMusicIds are handed to Set with the field's name as a string.
            audio.musicAudioClipEntities = new[] { AudioClipId.music_main_menu, AudioClipId.music_comics, AudioClipId.music_game_01 }
                .Select(id => Entry(id, 60f)).ToList();
            // Of the three music clips above, only music_game_01 goes into gameMusicIds.
            Set(audio, "gameMusicIds", new List<AudioClipId> { AudioClipId.music_game_01 });
        }

        static AudioClipEntity Entry(AudioClipId id, float seconds)
        {
            var entry = new AudioClipEntity();
            Set(entry, "id", id);
            Set(entry, "targetAudioClip", Clip(id.ToString(), seconds));
            return entry;
        }

        /// <summary>The window manager of a scene, which the windows of several scenes reach as the single one.</summary>
        static wqWindowManager Windows()
        {
            var manager = Make<wqWindowManager>("Windows");
            // The wqSingleWindowManager sits on the manager's own object and points back at that
            // same manager.
            manager.gameObject.AddComponent<wqSingleWindowManager>().wndManager = manager;
            return manager;
        }

        static void Loader()
        {
            Camera();
            Make<TimeManagerEngine.Loader>("Loader");
        }

        static void MainMenu()
        {
            // Runs on every load of MainMenu; the check at the top of Globals decides whether its
            // objects are made again.
            Globals();
            Camera();
            var root = Obj("MainMenu");
            var menu = root.AddComponent<MainMenuManager>();
            var windows = Windows();
            menu.windowManager = windows;
            var shadow = Make<tk2dSprite>("Shadow", root, false);
            Set(menu, "shadowScene", shadow);
            // The menu keeps the Quit, Trophies and Profiles buttons as GameObjects, while Play,
            // Settings and Extras are reached only through the method names their buttons call.
            Set(menu, "exitButton", Button("Quit", root, menu, "OnButtonQuit_Click").gameObject);
            var trophies = Button("Trophies", root, menu, "OpenAchievementsPanel");
            // The Trophies and Extras buttons each get a CheckBuildProperties, typed Trophies and
            // ExstrasPanel, the kinds that match the NeedTrophies and NeedExstrasPanel flags
            // Globals sets true.
            trophies.gameObject.AddComponent<CheckBuildProperties>().PropertiesType = CheckBuildProperties.PropertiesTypeEnum.Trophies;
            Set(menu, "trophyButton", trophies.gameObject);
            Set(menu, "profilesButton", Button("Profiles", root, menu, "OpenPlayerPanel").gameObject);
            Button("Play", root, menu, "MoveToMap");
            Button("Settings", root, menu, "OpenSettingsPanel");
            Button("Extras", root, menu, "OnBtnExtrasClick").gameObject.AddComponent<CheckBuildProperties>().PropertiesType = CheckBuildProperties.PropertiesTypeEnum.ExstrasPanel;
            // SceneParts looks up the object named "Main Camera" with First, which throws when
            // there is none, so an object by that name must already exist when it runs.
            SceneParts(root);
            var welcome = Obj("WelcomeLabel", root);
            // The label is a text child of the WelcomeLabel object; the menu holds that parent
            // object, not the label itself.
            welcome.AddComponent<WelcomeLabel>().label = Text("WelcomeName", welcome);
            Set(menu, "welcomeLabel", welcome);
            // The game's name is looked up through LocalizationManager while the scene is built,
            // before any component here has woken.
            Set(menu, "gameNameText", Text("GameName", root, LocalizationManager.GetLocalizedString("game_name")).gameObject);
            var copyright = Obj("Copyright", root).AddComponent<CopyrightText>();
            copyright.copyrightText = Text("CopyrightLabel", copyright.gameObject);

            var newPlayer = NewPlayer(windows);
            // The cancel button gets a tk2dSpriteButton added to it, and the panel is given that
            // component rather than the button's GameObject.
            Set(newPlayer, "cancelButton", Button("Cancel", newPlayer.gameObject, newPlayer, "OnButtonCancel_Clicked").gameObject.AddComponent<tk2dSpriteButton>());

            var message = Window<MessagePanel>(windows);
            Set(message, "textTitle", Text("MessageTitle", message.gameObject));
            Set(message, "textBody", Text("MessageBody", message.gameObject));
            Buttons(message, ("MessageOk", "OnButtonClick_Ok"));
            Confirm(windows);

            var players = Window<PlayersPanel>(windows);
            players.playersElements = new List<tk2dTextMesh>();
            players.elementsBorders = new List<GameObject>();
            // Three player slots: slot i gets the label PlayerName{i} and the border
            // PlayerBorder{i}, added to the two lists in step, so index i-1 of playersElements and
            // elementsBorders names the same slot; e.g. the second slot is index 1 in both.
            for (int i = 1; i <= 3; i++)
            {
                var label = Text("PlayerName" + i, players.gameObject);
                // All three name labels call the same OnPlayerElement_Clicked on the panel when
                // pressed.
                Press(label.gameObject, players, "OnPlayerElement_Clicked");
                players.playersElements.Add(label);
                players.elementsBorders.Add(Obj("PlayerBorder" + i, players.gameObject));
            }
            Set(players, "buttonNew", Button("NewPlayer", players.gameObject, players, "OnButtonCreate_Clicked").gameObject.AddComponent<tk2dSpriteButton>());
            Set(players, "buttonDelete", Button("DeletePlayer", players.gameObject, players, "OnButtonDelete_Clicked").gameObject.AddComponent<tk2dSpriteButton>());
            Buttons(players, ("PlayersOk", "OnButtonOk_Clicked"));

            Settings(windows);
            var achievements = Window<AchievementsPanel>(windows);
            // Unlike the other panels' buttons, this one is stored as its Transform.
            achievements.ButtonOk = Button("AchievementsOk", achievements.gameObject, achievements, "OnButtonOk_Clicked").transform;
            var description = Make<AchievementDescription>("AchievementDescription", achievements.gameObject);
            description.titleLabel = Text("AchievementTitle", description.gameObject);
            description.bodyLabel = Text("AchievementBody", description.gameObject);
            // The panel object is made with false passed in, and the close button inside it calls
            // Hide on the description.
            description.panel = Obj("AchievementPanel", description.gameObject, false);
            Button("AchievementPanelClose", description.panel, description, "Hide");
            description.Icon = Make<tk2dSprite>("AchievementIcon", description.panel);
            // The description and every trophy element below use the same Atlas.
            description.trophieAtlas = Atlas;
            // One AchievementElement per AchievementType value, in the order Enum.GetValues gives
            // (sorted by underlying value), each on its own object named "Trophy_" plus the
            // member's name.
            foreach (AchievementType type in System.Enum.GetValues(typeof(AchievementType)))
            {
                var element = Make<AchievementElement>("Trophy_" + type, achievements.gameObject);
                element.type = type;
                element.trophieAtlas = Atlas;
                element.trophieSprite = element.gameObject.AddComponent<tk2dSprite>();
                // Pressing a trophy sends OnButtonAchievement_Down to the element's own object,
                // not to the panel.
                var press = element.gameObject.AddComponent<tk2dUIItem>();
                press.sendMessageTarget = element.gameObject;
                press.SendMessageOnClickMethodName = "OnButtonAchievement_Down";
            }
            // Settings(windows) above made this panel; GetComponentsInChildren with true also
            // finds inactive children, and [0] throws if no SettingsPanel sits under the window
            // manager's object.
            var settingsPanel = windows.GetComponentsInChildren<SettingsPanel>(true)[0];
            settingsPanel.m_ShowCreditsEvent = new UnityEngine.Events.UnityEvent();
            // The lambda captures windows and runs only when the event is invoked, switching to
            // the window named "CreditsPanel"; a window by that name has to exist in this manager
            // by then, not while the scene is built.
            settingsPanel.m_ShowCreditsEvent.AddListener(() => windows.ChangeWndTo("CreditsPanel"));
            var extras = Window<ExtrasPanel>(windows);
            Buttons(extras, ("ExtrasMusic", "OnMusicBtnClick"), ("ExtrasArt", "OnArtBtnClick"), ("ExtrasCredits", "OnButtonCredits_Clicked"),
                ("ExtrasGuide", "OnButtonStrategyGuide_Clicked"), ("ExtrasClose", "OnCloseBtnClick"));
            Extras(windows, extras);
            // Fill gets every root object live in the scene at this point, those made by Camera
            // and Globals included, not only the ones under MainMenu.
            Fill(Engine.AllObjects().Where(o => o.transform.parent == null));
        }

        /// <summary>The pieces of the menu's scene that set themselves up by the screen, the build and the settings.</summary>
        static void SceneParts(GameObject root)
        {
            var logo = Obj("Logo", root).AddComponent<LogoLoader>();
            logo.logoRender = logo.gameObject.AddComponent<MeshRenderer>();
            logo.logo2Render = logo.gameObject.AddComponent<SpriteRenderer>();
            for (int i = 1; i <= 2; i++)
            {
                var cloud = Make<SkyCloud>("Cloud" + i, root);
                cloud.index = i;
                // Cloud i starts at x = -500 * i, y = 300: Cloud1 at -500, Cloud2 at -1000.
                cloud.transform.position = new Vector3(-500 * i, 300, 0);
            }
            var background = Obj("MenuBackground", root).AddComponent<MenuBGController>();
            background.MenuPanel = Obj("MenuPanel", root).transform;
            // The three aspect sprites go into the array as 4:3, 16:10 and 16:9, in that order.
            Obj("AspectSprites", root).AddComponent<AspectRatioSpriteChanger>().SpritesArr =
                new[] { "Sprite4x3", "Sprite16x10", "Sprite16x9" }.Select(n => Obj(n, root)).ToArray();
            var corner = Obj("CornerButtons", root).AddComponent<AnchorPositionCorector>();
            corner.Pos16_9 = new Vector2(900, 500);
            corner.Pos4_3 = new Vector2(700, 500);
            Obj("RenderBackground", root).AddComponent<RenderBackground>();
            var effects = Obj("PostEffects", root).AddComponent<PostProcessingProfileSwitcher>();
            // Both the post-processing behaviour and the sepia effect go on the camera's object:
            // Engine.Step sends OnRenderImage only to enabled MonoBehaviours on objects that carry
            // a Camera, so an effect placed on PostEffects would get none.
            effects.PostProcessingBehaviourRef = Engine.AllObjects().First(o => o.name == "Main Camera").AddComponent<UnityEngine.PostProcessing.PostProcessingBehaviour>();
            // Two fresh profiles, Day first, then Sepia, told apart here only by their names.
            effects.PostProcessingProfilesArr = new[] { new UnityEngine.PostProcessing.PostProcessingProfile { name = "Day" }, new UnityEngine.PostProcessing.PostProcessingProfile { name = "Sepia" } };
            var sepia = effects.PostProcessingBehaviourRef.gameObject.AddComponent<SepiaCameraEffect>();
            Set(sepia, "m_SepiaMaterial", new Material(Shader.Find("Unlit/Texture")) { name = "Sepia" });
            var menuAnimations = Obj("MenuAnimations", root);
            menuAnimations.AddComponent<AnimatorEvents>();
            var panelAnimator = menuAnimations.AddComponent<Animator>();
            // The panel_open clip lasts 0.5 s and fires PanelStartOpenEvent at 0 s and
            // PanelEndOpenEvent at 0.5 s; AnimatorEvents sits on the same object as the Animator,
            // and Play starts the clip during the build, so Animator.Tick advances it from the
            // first Step.
            panelAnimator.clips.Add(Clip("panel_open", 0.5f, (0f, "PanelStartOpenEvent"), (0.5f, "PanelEndOpenEvent")));
            panelAnimator.Play("panel_open");
        }

        static ConfirmPanel Confirm(wqWindowManager windows)
        {
            var confirm = Window<ConfirmPanel>(windows);
            Set(confirm, "textTitle", Text("ConfirmTitle", confirm.gameObject));
            Set(confirm, "textBody", Text("ConfirmBody", confirm.gameObject));
            Buttons(confirm, ("ConfirmYes", "OnButtonClick_Yes"), ("ConfirmNo", "OnButtonClick_No"));
            return confirm;
        }

        static NewPlayerPanel NewPlayer(wqWindowManager windows)
        {
            var newPlayer = Window<NewPlayerPanel>(windows);
            // The name input is a tk2dUITextInput child of the panel; its Cancel button is added
            // by MainMenu after this returns.
            Set(newPlayer, "nameInput", Make<tk2dUITextInput>("NameInput", newPlayer.gameObject));
            Buttons(newPlayer, ("NewPlayerOk", "OnButtonOk_Clicked"));
            return newPlayer;
        }

        static SettingsPanel Settings(wqWindowManager windows)
        {
            // Also builds a ModePanel in the same manager, with its two check icons and its
            // Classic, Easy and Ok buttons.
            var settings = Window<SettingsPanel>(windows);
            var go = settings.gameObject;
            // Sound and music each get a button, a slider and a fill sprite; for the buttons, the
            // panel keeps the added tk2dSpriteButton rather than the button object.
            settings.soundButton = Button("SoundButton", go, settings, "OnButtonSound_Clicked").gameObject.AddComponent<tk2dSpriteButton>();
            settings.musicButton = Button("MusicButton", go, settings, "OnButtonMusic_Clicked").gameObject.AddComponent<tk2dSpriteButton>();
            settings.soundSlider = Slider("SoundSlider", settings, "OnSliderSound_ValueChanged");
            settings.musicSlider = Slider("MusicSlider", settings, "OnSliderMusic_ValueChanged");
            settings.fullScreenToggle = Toggle("FullscreenToggle", settings, "OnToggleFullscreen_Toggle");
            settings.systemCursorToggle = Toggle("SystemCursorToggle", settings, "OnToggleSystemCursor_Changed");
            settings.SoundFill = Make<TimeManagerEngine.tk2dFilledSprite>("SoundFill", go);
            settings.MusicFill = Make<TimeManagerEngine.tk2dFilledSprite>("MusicFill", go);
            Buttons(settings, ("SettingsOk", "OnButtonOk_Clicked"), ("SettingsDecline", "OnButtonDecline_Clicked"),
                ("SettingsCredits", "OnButtonCredits_Clicked"), ("SettingsMode", "OnButtonMode_Clicked"));
            var mode = Window<ModePanel>(windows);
            mode.ClassicModeCheckIcon = Obj("ClassicModeCheck", mode.gameObject);
            mode.EasyModeCheckIcon = Obj("EasyModeCheck", mode.gameObject);
            Buttons(mode, ("ClassicMode", "OnFlagClassicClick"), ("EasyMode", "OnFlagEasyClick"), ("ModeOk", "OnBtnOkClick"));
            return settings;
        }

        /// <summary>
        /// The slider is made under the panel and reports each scroll by sending the named method
        /// to the panel's object, e.g. OnSliderSound_ValueChanged for SoundSlider.
        /// </summary>
        static tk2dUIScrollbar Slider(string name, Component target, string method)
        {
            var slider = Make<tk2dUIScrollbar>(name, target.gameObject);
            slider.sendMessageTarget = target.gameObject;
            slider.SendMessageOnScrollMethodName = method;
            return slider;
        }

        /// <summary>
        /// A toggle is a Button given no click method, plus a tk2dUIToggleButton that sends the
        /// named method to the panel's object on each toggle.
        /// </summary>
        static tk2dUIToggleButton Toggle(string name, Component target, string method)
        {
            var toggle = Button(name, target.gameObject).gameObject.AddComponent<tk2dUIToggleButton>();
            toggle.sendMessageTarget = target.gameObject;
            toggle.SendMessageOnToggleMethodName = method;
            return toggle;
        }
    }
}
