/*
 * The level scene, Game_temp, with the prefabs of its map objects, units and effects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HistoryDialogs;
using UnityEngine;
using static GameStart.Kit;

namespace GameStart
{
    using TimeManagerEngine;

    public static partial class Scenes
    {
        static void RegisterGameScene()
        {
            // The scene name Game_temp is also what Commands checks before it prints level details
            // and leaves map objects out of the clickable list.
            Engine.RegisterScene("Game_temp", Game);
        }

        /// <summary>Rows of text; spare rows, used for texts that wrap, start hidden.</summary>
        static tk2dTextMesh[] Texts(string name, GameObject parent, int count, bool ownParent)
        {
            // Texts are named name1 to nameN; with ownParent each sits in its own row object,
            // nameRow1 to nameRowN, so Texts("Task", panel, 6, true) makes TaskRow1 to TaskRow6
            // holding Task1 to Task6, and without it the texts sit directly under the parent.
            return Enumerable.Range(1, count).Select(i =>
            {
                var text = Text(name + i, ownParent ? Obj(name + "Row" + i, parent) : parent);
                // Texts without their own rows get their MeshRenderer turned off, and Show in
                // Commands skips texts whose renderer is off, so spare rows stay out of its output
                // until something enables them.
                text.GetComponent<MeshRenderer>().enabled = ownParent;
                return text;
            }).ToArray();
        }

        static Animation Anim(GameObject parent, string name, params string[] clips)
        {
            // A child named name is made under parent, and its Animation gets every listed clip,
            // each paired with the value 0.5f.
            return Animation(Obj(name, parent), clips.Select(c => (c, 0.5f)).ToArray());
        }

        static void Game()
        {
            // The camera comes first; the action panels and info panels read tk2dCamera.Instance
            // further down.
            Camera();
            // Each Engine.Prefab callback below adds its object to this list, so that Fill at the
            // end receives the prefabs along with the scene's root objects.
            var prefabs = new List<GameObject>();
            // managers of the level
            var managers = Obj("Managers");
            managers.AddComponent<TaskManager>();
            managers.AddComponent<GameLogicManager>();
            managers.AddComponent<ActionsQueueManager>();
            managers.AddComponent<PathGraph>();
            managers.AddComponent<ObjectsDataManager>();
            managers.AddComponent<BoostsManager>();
            managers.AddComponent<AnimationsLibsManager>();
            managers.AddComponent<ObjectsHighlighter>();
            var tutorials = managers.AddComponent<TutorialsManager>();
            var effects = managers.AddComponent<EffectManager>();
            // Each public GameObject field of EffectManager gets a prefab named after the field,
            // and EffectPrefab picks the effect component from that name.
            foreach (var field in typeof(EffectManager).GetFields().Where(f => f.FieldType == typeof(GameObject)))
                field.SetValue(effects, EffectPrefab(field.Name, prefabs));

            var gui = Obj("GameGUI");
            var achievements = managers.AddComponent<AchievementManager>();
            // The achievement manager lives on the managers object, while its popup panel is made
            // under the GUI.
            achievements.panel = Make<GameAchievementPanel>("AchievementPopup", gui);
            achievements.panel.anim = Animation(achievements.panel.gameObject, ("game_achievement_show", 1f), ("game_achievement_hide", 1f));
            Make<AchievementDescription>("AchievementDescription", gui).panel = Obj("AchievementDescriptionPanel", gui, false);
            var guiManager = gui.AddComponent<GameGUIManager>();
            var windows = Windows();
            guiManager.windowManager = windows;
            // These fields of GameGUIManager are assigned through Set by their names as strings,
            // not by direct assignment.
            Set(guiManager, "bottomPanelAnim", Anim(gui, "BottomPanel", "bottom_panel_show", "bottom_panel_hide"));
            Set(guiManager, "resourcesPanelAnim", Anim(gui, "ResourcesPanel", "resource_panel_show", "resource_panel_hide"));
            // The level panel reuses the resource panel's show and hide clips.
            Set(guiManager, "levelPanelAnim", Anim(gui, "LevelPanel", "resource_panel_show", "resource_panel_hide"));
            var timerPanelGo = Obj("TimerPanel", gui);
            Set(guiManager, "timerPanelAnim", Animation(timerPanelGo, ("timer_panel_show", 0.5f), ("timer_panel_hide", 0.5f)));
            Set(guiManager, "shadowScene", Make<tk2dSprite>("Shadow", gui, false));
            Set(guiManager, "uiBlocker", Obj("UIBlocker", gui, false));
            // Each button is given a target component and the name of one of its methods, here
            // OnChangeTutorialEnabledButton_clicked on GameGUIManager.
            var tutorialButton = Button("TutorialButton", gui, guiManager, "OnChangeTutorialEnabledButton_clicked");
            Set(guiManager, "changeTutorialEnabledButton", tutorialButton.gameObject);
            Set(guiManager, "changeTutorialEnabledLabel", Text("TutorialLabel", tutorialButton.gameObject));
            var pauseButton = Button("Pause", gui, guiManager, "OpenPausePanel");
            // The BoxCollider is added before the next line so that GetComponent finds it; if the
            // game later disables it, Refusal in Commands reports the Pause button as taking no
            // clicks now.
            pauseButton.gameObject.AddComponent<BoxCollider>();
            Set(guiManager, "_pauseBattonCollider", pauseButton.GetComponent<BoxCollider>());

            // dialogue before the level
            var dialogs = Make<DialogsManager>("Dialogs", gui);
            guiManager.DialogsMng = dialogs;
            dialogs.Shadow = Obj("DialogShadow", dialogs.gameObject);
            dialogs.BGArrRef = Enumerable.Range(1, 3).Select(i => Obj("DialogBackground" + i, dialogs.gameObject, false)).ToArray();
            dialogs.MiniIconsCollections = Atlas;
            // One CharController prefab is made for each name in the Chars enum, named "Char" plus
            // that name, such as CharElder or CharHero; the array keeps the enum's name order.
            dialogs.CharsControllers = Enum.GetNames(typeof(Chars)).Select(name => Engine.Prefab("Char" + name, go =>
            {
                // The prefab object is made inactive before its parts are added.
                go.SetActive(false);
                var c = go.AddComponent<CharController>();
                c.Label = Text("Replica", go);
                c.InterlocutorIcon = Make<tk2dSprite>("InterlocutorIcon", go);
                c.Char = Make<tk2dSprite>("Char", go);
                c.IsNeedRescale = true;
                c.Scale34 = new Vector3(0.8f, 0.8f, 1);
                c.Position34 = new Vector3(-60, 0, 0);
                c.Scale1610 = new Vector3(0.9f, 0.9f, 1);
                c.Position1610 = new Vector3(-30, 0, 0);
                Button("CharOk", go, c, "OnBtnOkClick");
                prefabs.Add(go);
            }).GetComponent<CharController>()).ToArray();
            // Only level 1 has a dialog: Elder is the interlocutor, and the list of characters is
            // Elder, Hero, Elder.
            dialogs.DialogStructuresList = new List<DialogStructure>
            {
                new DialogStructure { LevelNumber = 1, InterlocutorType = Chars.Elder, CharsList = new List<Chars> { Chars.Elder, Chars.Hero, Chars.Elder } },
            };

            // windows
            var start = Window<StartPanel>(windows);
            // Six task rows with their own row objects stay visible, and six spare ones sit
            // directly on the window with their renderers off.
            start.tasks = Texts("StartTask", start.gameObject, 6, true);
            start.SpareTasks = Texts("StartSpareTask", start.gameObject, 6, false);
            start.textTitle = Text("StartTitle", start.gameObject);
            start.startLevelText = Text("StartLevelText", start.gameObject);
            start.LandName = Text("StartLandName", start.gameObject);
            start.startPicturesAtlas = Atlas;
            start.startPictureSprite = Make<tk2dSprite>("StartPicture", start.gameObject);
            start.ExtraTaskParent = Obj("StartExtraTask", start.gameObject, false);
            start.ExtraTask = Text("StartExtraTaskText", start.ExtraTaskParent);
            Button("StartOk", start.gameObject, start, "OnButtonOk_Click");
            var message = Window<StartMessage>(windows);
            // The level clock is made under the GUI, not inside the message window, and its text
            // is a UnityEngine.UI.Text, which Show prints whenever it is enabled and not empty.
            message.Timer = Make<TestTimer>("LevelClock", gui);
            message.Timer.TimerCountText = Make<UnityEngine.UI.Text>("LevelClockText", message.Timer.gameObject);
            Text("StartMessageText", message.gameObject, LocalizationManager.GetLocalizedString("game_txt_start_message"));
            // Buttons wires several buttons to one target, each pair giving a button name and a
            // handler name.
            Buttons(message, ("StartMessageOk", "OnButtonOk_Click"));
            var pause = Window<PausePanel>(windows);
            pause.PauseBtn = Obj("PausedIcon", pause.gameObject, false);
            pause.StrategyGuideWindow = Guide();
            Buttons(pause, ("PauseContinue", "OnButtonContinue_Click"), ("PauseRestart", "OnButtonRestart_Click"), ("PauseSettings", "OnButtonSettings_Clicked"),
                ("PauseMap", "OnButtonMap_Clicked"), ("PauseMenu", "OnButtonMenu_Clicked"));
            // The guide button sits in a child object of its own, PauseGuideButtons, stored as
            // CEButtons, and not directly on the pause window.
            pause.CEButtons = Obj("PauseGuideButtons", pause.gameObject);
            Button("PauseGuide", pause.CEButtons, pause, "OnButtonStrategyGuide_Clicked");
            Obj("GameHints", managers).AddComponent<CloseWindowEvents>();
            var finish = Window<FinishPanel>(windows);
            // The finish window gets three stars and three trophy stars.
            finish.stars = Enumerable.Range(1, 3).Select(i => Obj("FinishStar" + i, finish.gameObject, false)).ToArray();
            finish.starsTrophies = Enumerable.Range(1, 3).Select(i => Obj("FinishTrophyStar" + i, finish.gameObject, false)).ToArray();
            // Each finish trophy is an AchievementElement with a tk2dSprite on the same object; as
            // its parent is the finish window and not a GameAchievementPanel, Show lists it
            // whenever its sprite is set.
            finish.trophies = Enumerable.Range(1, 3).Select(i =>
            {
                var element = Make<AchievementElement>("FinishTrophy" + i, finish.gameObject, false);
                element.trophieAtlas = Atlas;
                element.trophieSprite = element.gameObject.AddComponent<tk2dSprite>();
                return element;
            }).ToArray();
            finish.TextTitle = Text("FinishTitle", finish.gameObject);
            finish.LevelNumber = Text("FinishLevel", finish.gameObject);
            Buttons(finish, ("FinishContinue", "OnButtonContinue_Click"), ("FinishRestart", "OnButtonRestart_Click"));
            Confirm(windows);
            Settings(windows).gameObject.GetComponent<SettingsPanel>();
            // The window helpers above must have made a ModePanel, since index 0 of an empty array
            // throws; inactive panels count because of the true argument.
            windows.GetComponentsInChildren<ModePanel>(true)[0].UIManager = guiManager;

            // panels of the level
            var tasks = Make<TasksPanel>("TasksPanel", gui);
            // Tasks get their own rows here, and the icons rely on that.
            tasks.tasks = Texts("Task", tasks.gameObject, 6, true);
            tasks.SpareTasks = Texts("SpareTask", tasks.gameObject, 6, false);
            // tasks[i - 1].transform.parent is TaskRow i, so TaskIcon i sits in the same row as
            // Task i; had the tasks been made without rows, the icons would land on the panel
            // itself.
            tasks.tasksIcons = Enumerable.Range(1, 6).Select(i => (tk2dBaseSprite)Make<tk2dSprite>("TaskIcon" + i, tasks.tasks[i - 1].transform.parent.gameObject)).ToArray();
            // Each of the six task rows has a matching TaskDone particle system on the panel.
            tasks.tasksEndEffect = Enumerable.Range(1, 6).Select(i => Make<ParticleSystem>("TaskDone" + i, tasks.gameObject)).ToArray();
            var timer = timerPanelGo.AddComponent<TimerPanel>();
            timer.levelNumber = Text("LevelNumber", timerPanelGo);
            timer.stars = Enumerable.Range(1, 3).Select(i => Obj("TimerStar" + i, timerPanelGo)).ToArray();
            // Each timer star gets a star_alert clip, which is also set as its default clip.
            timer.starsAnims = timer.stars.Select(s => { var a = Animation(s, ("star_alert", 0.5f)); a.clip = a.clips[0]; return a; }).ToArray();
            timer.hideEffect = Make<ParticleSystem>("StarHideEffect", timerPanelGo);
            var have = Make<ResourcesHavePanel>("ResourcesHave", gui);
            have.valueFood = Text("Food", have.gameObject);
            have.valueWood = Text("Wood", have.gameObject);
            have.valueStone = Text("Stone", have.gameObject);
            have.valueGem = Text("Gem", have.gameObject);
            var boostsPanel = Make<BoostsPanel>("Boosts", gui);
            // One UIBoostItem is made for each BoostType value and named "Boost" plus that value;
            // its tk2dUIItem sends OnClick to the same object, so click in Commands reaches it
            // through SimulateClick.
            Set(boostsPanel, "boostItems", Enum.GetValues(typeof(BoostsManager.BoostType)).Cast<BoostsManager.BoostType>().Select(type =>
            {
                var item = Make<UIBoostItem>("Boost" + type, boostsPanel.gameObject);
                item.boostType = type;
                var click = item.gameObject.AddComponent<tk2dUIItem>();
                click.sendMessageTarget = item.gameObject;
                click.SendMessageOnClickMethodName = "OnClick";
                return item;
            }).ToList());

            var actionPanels = Make<ActionPanelsManager>("ActionPanels", gui);
            // Read from tk2dCamera.Instance, so a tk2dCamera must exist by this point.
            actionPanels.NativeResolution = tk2dCamera.Instance.NativeResolution;
            actionPanels.panelsContainer = Obj("ActionPanelsContainer", actionPanels.gameObject);
            actionPanels.noWayPanel = Obj("NoWayPanel", actionPanels.panelsContainer, false);
            actionPanels.noWayPanel.AddComponent<PanelSize>();
            Text("NoWayText", actionPanels.noWayPanel, LocalizationManager.GetLocalizedString("game_hnt_no_way"));
            actionPanels.noWellPanel = Obj("NoWellPanel", actionPanels.panelsContainer, false);
            actionPanels.noWellPanel.AddComponent<PanelSize>();
            Text("NoWellText", actionPanels.noWellPanel, LocalizationManager.GetLocalizedString("game_hnt_no_well"));
            // One panel is made for each count of missing resources from 1 to Res_MaxIndex: panel
            // i holds i icons and i texts and has BaseSize (100 + 60 * i, 100), so panel 3 gets
            // (280, 100) and MissingIcon3_1 to MissingIcon3_3; a Res_MaxIndex of 0 would give no
            // panels.
            actionPanels.noResourcesPanels = Enumerable.Range(1, (int)ResourceType.Res_MaxIndex).Select(i =>
            {
                var panel = Make<NoResourcesPanel>("NoResourcesPanel" + i, actionPanels.panelsContainer, false);
                panel.gameObject.AddComponent<PanelSize>().BaseSize = new Vector2(100 + 60 * i, 100);
                panel.icon = Enumerable.Range(1, i).Select(j => Make<GameIconView>("MissingIcon" + i + "_" + j, panel.gameObject)).ToArray();
                panel.textValue = Enumerable.Range(1, i).Select(j => Text("Missing" + i + "_" + j, panel.gameObject)).ToArray();
                return panel;
            }).ToArray();
            var info = Make<InfoPanelManager>("InfoPanels", gui);
            info.panelsContainer = Obj("InfoPanelsContainer", info.gameObject).transform;
            info.nativeResolution = tk2dCamera.Instance.NativeResolution;
            // Same scheme as the no-resources panels: info panel i has i need icons and values,
            // one give text and BaseSize (160 + 60 * i, 160), so panel 2 gets (280, 160).
            info.panels = Enumerable.Range(1, (int)ResourceType.Res_MaxIndex).Select(i =>
            {
                var panel = Make<InfoPanel>("InfoPanel" + i, info.panelsContainer.gameObject, false);
                panel.BaseSize = new Vector2(160 + 60 * i, 160);
                panel.textTitle = Text("InfoTitle" + i, panel.gameObject);
                panel.textNeed = Text("InfoNeedLabel" + i, panel.gameObject);
                panel.textGive = Text("InfoGiveLabel" + i, panel.gameObject);
                panel.needIcons = Enumerable.Range(1, i).Select(j => Make<GameIconView>("InfoNeedIcon" + i + "_" + j, panel.gameObject)).ToArray();
                panel.needValues = Enumerable.Range(1, i).Select(j => Text("InfoNeed" + i + "_" + j, panel.gameObject)).ToArray();
                panel.giveValues = Text("InfoGive" + i, panel.gameObject);
                panel.enoughColor = Color.white;
                panel.notEnoughColor = Color.red;
                return panel;
            }).ToArray();

            var grid = Make<HexGrid>("HexGrid");
            // The grid's cell prefab is stored as its HexCell component, whose spriteTile is the
            // sprite on the same object.
            Set(grid, "cellPrefab", Engine.Prefab("HexCell", go =>
            {
                Set(go.AddComponent<tk2dSprite>(), "collection", Atlas);
                Set(go.AddComponent<HexCell>(), "spriteTile", go.GetComponent<tk2dSprite>());
                prefabs.Add(go);
            }).GetComponent<HexCell>());
            var environment = Make<EnvironmentManager>("Environment");
            // Environment objects share one prefab; each carries its own sprite and the shared
            // atlas.
            environment.baseEnvObjectPrefab = Engine.Prefab("EnvObject", go =>
            {
                var env = go.AddComponent<BaseEnvObject>();
                env.spriteEnvObject = go.AddComponent<tk2dSprite>();
                env.objectsEnvAtlas = Atlas;
                prefabs.Add(go);
            });
            var background = Make<Background>("Background");
            background.backAtlas = Atlas;
            background.backSprite = background.gameObject.AddComponent<tk2dSprite>();

            var objects = managers.AddComponent<ObjectsManager>();
            // Each ObjectType value is offered to MapObjectPrefab, and values that ClassOf maps to
            // no class give null and are not added to the prefab list.
            foreach (ObjectType type in Enum.GetValues(typeof(ObjectType)))
            {
                var prefab = MapObjectPrefab(type, prefabs);
                if (prefab != null) objects.prefabs.Add(prefab);
            }
            objects.prefab_worker = UnitPrefab<Worker>("Worker", prefabs);
            // The wizard prefab uses the plain Unit component, while the other three units use
            // their own classes.
            objects.prefab_wizard = UnitPrefab<Unit>("Wizard", prefabs);
            objects.prefab_fireman = UnitPrefab<Fireman>("Fireman", prefabs);
            objects.prefab_humorist = UnitPrefab<Humorist>("Humorist", prefabs);
            // The fern and the kraken get only an Animator; the fern also gets an IdleParticles
            // child with a particle system.
            objects.prefab_fern = Engine.Prefab("Fern", go => { go.AddComponent<Animator>(); Obj("IdleParticles", go).AddComponent<ParticleSystem>(); prefabs.Add(go); });
            objects.prefab_kraken = Engine.Prefab("Kraken", go => { go.AddComponent<Animator>(); prefabs.Add(go); });
            var enemies = managers.AddComponent<EnemyManager>();
            enemies.prefab_gremlin = Engine.Prefab("Gremlin", go =>
            {
                go.AddComponent<AudioSource>();
                go.AddComponent<BoxCollider>();
                var gremlin = go.AddComponent<Gremlin>();
                // The gremlin receives the same common parts as map objects, under
                // kObject_Enemy_Gremlin.
                MapObjectParts(gremlin, ObjectType.kObject_Enemy_Gremlin);
                // The gremlin's Animator sits on a GremlinAnimations child along with the
                // animation events, which point back at the gremlin; its PickUp clip names
                // PickUpResource.
                var animations = Obj("GremlinAnimations", go);
                animations.AddComponent<GremlinAnimationEvents>().m_TargetUnit = gremlin;
                gremlin.animator = animations.AddComponent<Animator>();
                gremlin.animator.clips.Add(Clip("PickUp", 1f, (0.5f, "PickUpResource")));
                gremlin.modelTransfrom = Obj("Model", go).transform;
                // Set after MapObjectParts, so it replaces the work point that call made; the
                // FakeWorkPoint child made there still exists.
                gremlin.fakeWorkPoint = new WorkPoint { visualPoint = Obj("FiremanPoint", go).transform };
                gremlin.aCollider = go.AddComponent<GremlinCollider>();
                gremlin.aCollider.gremlin = gremlin;
                gremlin.m_ResourceIcon = Make<tk2dSprite>("CarriedResource", go);
                prefabs.Add(go);
            });
            Tutorials(tutorials);
            managers.AddComponent<LevelDataManager>();
            // Every root object of the scene except the one named Globals is passed to Fill,
            // together with every prefab collected in the list.
            Fill(Engine.AllObjects().Where(o => o.transform.parent == null && o.name != "Globals").Concat(prefabs));
        }

        static GameObject EffectPrefab(string field, List<GameObject> prefabs)
        {
            return Engine.Prefab(field, go =>
            {
                // The field name picks the component, and any name not matched here gets
                // EffectDefault.
                if (field == "effectItemFly") go.AddComponent<EffectItemFly>().icon = Make<GameIconView>("Icon", go);
                else if (field == "effectResourceGroup") go.AddComponent<EffectResourcesGroup>();
                else if (field == "effectSeed") go.AddComponent<EffectSeed>();
                else if (field == "effectFallDownResource" || field == "effectFlyUpResurces")
                {
                    var res = go.AddComponent<EffectResource>();
                    res.icon = Make<GameIconView>("Icon", go);
                    res.value = Text("Value", go);
                    // Both resource effects share EffectResource with an icon and a value text,
                    // and both set canFinishLevelWhilePlaying.
                    res.canFinishLevelWhilePlaying = true;
                }
                else go.AddComponent<EffectDefault>();
                prefabs.Add(go);
            });
        }

        static Type ClassOf(ObjectType type)
        {
            // The category checks run before the switch, so a type that falls in one of those
            // categories gets that class even if it also has a case below; for example Obj_Market
            // becomes Market only when it is not a building place.
            if (GameConsts.IsBuildingPlace(type)) return typeof(BuildingArea);
            if (type == ObjectType.Obj_Market) return typeof(Market);
            if (GameConsts.IsHouse(type) || GameConsts.IsWizardHouse(type) || GameConsts.IsFiremanHouse(type) || GameConsts.IsHumoristHouse(type)) return typeof(House);
            if (GameConsts.IsFarm(type)) return typeof(Farm);
            if (GameConsts.IsProductionBuilding(type)) return typeof(ProductionBuilding);
            switch (type)
            {
                case ObjectType.Obj_DeadTree: return typeof(DeadTree);
                case ObjectType.Obj_GardenTree: return typeof(GardenTree);
                case ObjectType.Obj_Stoneheadge: return typeof(Stoneheadge);
                case ObjectType.Obj_WaterColumn: return typeof(WaterColumn);
                case ObjectType.Obj_MagicTree: return typeof(MagicTree);
                case ObjectType.Obj_Behives: return typeof(Beehives);
                case ObjectType.Obj_FishNet: return typeof(FishNet);
                case ObjectType.Obj_Tower: return typeof(Tower);
                case ObjectType.Obj_Wharf: return typeof(Wharf);
                case ObjectType.Obj_Portal: return typeof(Portal);
                case ObjectType.Obj_Altar: return typeof(Altar);
                case ObjectType.Obj_Statue: return typeof(Statue);
                case ObjectType.Obj_Cableway: return typeof(Cableway);
                case ObjectType.Obj_Castle: return typeof(Castle);
                case ObjectType.Obj_Ship: return typeof(Ship);
                case ObjectType.Object_Obj_Griffonnest: return typeof(GriffNest);
                // Obj_OldMine and Obj_Ziggurat share RestoringBuilding, and Obj_MagicTree and
                // Obj_Magical_Tree share MagicTree.
                case ObjectType.Obj_OldMine: return typeof(RestoringBuilding);
                case ObjectType.Obj_Ziggurat: return typeof(RestoringBuilding);
                case ObjectType.Obj_Magical_Tree: return typeof(MagicTree);
                case ObjectType.NewBuilding: return typeof(NewHouse);
                case ObjectType.Obst_Slepyhead: return typeof(Sleepyhead);
                case ObjectType.Obst_Troll: return typeof(Troll);
                case ObjectType.Obj_GnomeSmuggler: return typeof(GnomeSmuggler);
                case ObjectType.Item_MagicBerry: return typeof(MagicBerry);
                case ObjectType.Item_PaperWithNotes: return typeof(PaperWithNotes);
                case ObjectType.Item_MagicMushroom: return typeof(MagicMushroom);
            }
            // Obstacle, resource, item and bees types become Obstacle only after the switch; any
            // other type gives null and gets no prefab.
            if (GameConsts.IsObstacle(type) || GameConsts.IsResource(type) || GameConsts.IsItem(type) || GameConsts.IsObst_Bees(type)) return typeof(Obstacle);
            return null;
        }

        static GameObject MapObjectPrefab(ObjectType type, List<GameObject> prefabs)
        {
            var cls = ClassOf(type);
            if (cls == null) return null;
            // The prefab is named after the enum value; the renderer and collider are added before
            // the class component, and the common parts follow.
            return Engine.Prefab(type.ToString(), go =>
            {
                go.AddComponent<MeshRenderer>();
                go.AddComponent<MeshCollider>();
                var obj = (BaseMapObject)go.AddComponent(cls);
                MapObjectParts(obj, type);
                go.AddComponent<HighlightingObject>().highlightSprite = Make<tk2dSprite>("Highlight", go, false);
                // The extras below are chosen by separate type tests on the component, so one
                // object can receive several of them.
                var building = obj as BaseBuilding;
                if (building != null)
                    building.workPoints = Enumerable.Range(1, 3).Select(i =>
                    {
                        var point = Obj("WorkPoint" + i, go);
                        // The three work points sit at local x of (i - 2) * 40, that is -40, 0 and
                        // 40, all at y -40.
                        point.transform.localPosition = new Vector3((i - 2) * 40, -40, 0);
                        return new WorkPoint { visualPoint = point.transform };
                    }).ToList();
                if (building != null) Set(go.AddComponent<UpgradeableBuilding>(), "upgradeableIcon", Make<tk2dSprite>("UpgradeIcon", go));
                var house = obj as House;
                // A house gets three unit icons, UnitIcon1 to UnitIcon3.
                if (house != null) house.iconUnit = Enumerable.Range(1, 3).Select(i => (tk2dBaseSprite)Make<tk2dSprite>("UnitIcon" + i, go)).ToArray();
                var production = obj as ProductionBuilding;
                if (production != null)
                    production.product_type = GameConsts.IsSawmill(type) ? ResourceType.Res_Wood : GameConsts.IsQuarry(type) ? ResourceType.Res_Stone
                        : GameConsts.IsMine(type) ? ResourceType.Res_Gem : ResourceType.Res_Food;
                var obstacle = obj as Obstacle;
                if (obstacle != null) obstacle.WorkPointsTransform = Obj("WorkPoints", go).transform;
                var well = obj as WaterColumn;
                if (well != null) well.waterPoint = new WorkPoint { visualPoint = Obj("WaterPoint", go).transform };
                var market = obj as Market;
                if (market != null)
                {
                    market.tradePanel = Obj("TradePanel", go, false);
                    Button("TradePanelClose", market.tradePanel, market, "HideInfoPanel");
                }
                var sleepyhead = obj as Sleepyhead;
                if (sleepyhead != null)
                {
                    // The panel is the button object itself, made inactive right after it is made.
                    sleepyhead.Panel = Button("SleepyheadPanel", go, sleepyhead, "OnClick").gameObject;
                    sleepyhead.Panel.SetActive(false);
                }
                var smuggler = obj as GnomeSmuggler;
                if (smuggler != null)
                {
                    smuggler.PirateAnimator = go.AddComponent<Animator>();
                    smuggler.PirateAnimator.clips.Add(Clip("Run", 1f, (0f, "OnPirateStartMove")));
                }
                var paper = obj as PaperWithNotes;
                if (paper != null)
                {
                    paper.Panel = Obj("PaperPanel", go, false);
                    paper.TextRef = Text("PaperText", paper.Panel);
                    Button("PaperPanelOk", paper.Panel, paper, "OnClick");
                }
                // This has to follow MapObjectParts, which set spriteObject; the Restored child
                // starts with its renderer off, and the BoxCollider goes on the sprite rather than
                // on the root.
                if (obj is Ship || obj is RestoringBuilding)
                {
                    var restored = Obj("Restored", go);
                    restored.AddComponent<MeshRenderer>().enabled = false;
                    Set(obj, "RestoreObj", restored);
                    obj.spriteObject.gameObject.AddComponent<BoxCollider>();
                }
                prefabs.Add(go);
            });
        }

        static void MapObjectParts(BaseMapObject obj, ObjectType type)
        {
            // Common parts shared by map objects and the gremlin: the type set by field name, a
            // tk2dUIItem that lets Refusal in Commands treat the object as clickable, a Sprite
            // child showing the atlas sprite named after the type, and a fake work point.
            Set(obj, "objectType", type);
            obj.uiItem = obj.gameObject.AddComponent<tk2dUIItem>();
            obj.spriteObject = Make<tk2dSprite>("Sprite", obj.gameObject);
            // The sprite is looked up in the atlas by the enum name, for example Obj_Market.
            obj.spriteObject.SetSprite(Atlas, type.ToString());
            obj.objectsAtlas = Atlas;
            obj.fakeWorkPoint = new WorkPoint { visualPoint = Obj("FakeWorkPoint", obj.gameObject).transform };
        }

        static GameObject UnitPrefab<T>(string name, List<GameObject> prefabs) where T : Unit
        {
            return Engine.Prefab(name, go =>
            {
                // T fixes the unit's component; its Animator, model and work panel sit on the
                // prefab root and its children.
                var unit = go.AddComponent<T>();
                unit.animator = go.AddComponent<Animator>();
                unit.modelTransfrom = Obj("Model", go).transform;
                unit.uiItem = go.AddComponent<tk2dUIItem>();
                unit.currWorkPanel = Make<WorkPanel>("WorkPanel", go, false);
                // Only the fireman gets an animation-events child and clips: honk names HonkStart,
                // HonkOnEnemyDone and HonkFinished, hit names WaterHitFinished, and Work.idle
                // names Growing.
                if (unit is Fireman)
                {
                    Obj("FiremanAnimations", go).AddComponent<FiremanAnimationEvents>().target = unit as Fireman;
                    unit.animator.clips.Add(Clip("honk", 2f, (0f, "HonkStart"), (1f, "HonkOnEnemyDone"), (2f, "HonkFinished")));
                    unit.animator.clips.Add(Clip("hit", 3f, (3f, "WaterHitFinished")));
                    unit.animator.clips.Add(Clip("Work.idle", 6f, (6f, "Growing")));
                }
                // Every unit's work panel gets a WorkTime timer label, the fireman's included.
                Set(unit.currWorkPanel, "timerLabel", Text("WorkTime", unit.currWorkPanel.gameObject));
                prefabs.Add(go);
            });
        }

        /// <summary>
        /// The tutorials of the levels. Each step is a hint with its buttons: a button sends its tutorial the
        /// handler of that step and stands over the map object the step points at on its level (a product over
        /// the building that makes it), as the step's picture is drawn over it.
        /// </summary>
        static void Tutorials(TutorialsManager manager)
        {
            // This step is shared by level 1 step 1, level 2 step 4 and level 6 step 2.
            var food3 = ("OnItem_Clicked", 300f, -50f);
            // Each entry gives a level number, its tutorial class and, for each step, the buttons
            // of that step as a handler name with x and y.
            var implementations = new (int level, Type type, (string handler, float x, float y)[][] steps)[]
            {
                (1, typeof(Tutorial1lvl), new[] { new[] { food3 }, new[] { ("OnItem_Clicked", 0f, 200f) }, new[] { ("OnFinalItem_Clicked", 0f, 400f) }, new[] { ("OnItemClickedBeforeFerm", 300f, -50f) } }),
                (2, typeof(Tutorial2lvl), new[] { new[] { ("OnItem_Clicked", 0f, 200f) }, new[] { ("OnSawmillClicked", 0f, 400f) },
                    new[] { ("OnFerm1Clicked", 300f, -50f), ("OnFerm2Clicked", 0f, -250f) }, new[] { food3 }, new[] { ("OnItem_Clicked", 0f, 350f) } }),
                (3, typeof(Tutorial3lvl), new[] { new[] { ("OnItem_Clicked", 0f, 200f) }, new[] { ("OnItem_Clicked", 0f, 400f) }, new[] { ("OnButtonOkClick", 300f, 400f) } }),
                (4, typeof(Tutorial4lvl), new[] { new[] { ("OnBtnOkClick", 0f, 200f) }, new[] { ("OnWorkClick", 0f, 0f) }, new[] { ("OnBtnOkClick", 0f, 400f) } }),
                (5, typeof(Tutorial5lvl), new[] { new[] { ("OnBtnOkClick", 0f, 200f) }, new[] { ("OnHideStepClick", 0f, 0f) }, new[] { ("OnBtnOkClick", 0f, 400f) }, new[] { ("OnBtnOkClick", 0f, 400f) } }),
                (6, typeof(Tutorial1), new[] { new[] { ("OnItem_Clicked", 0f, 200f) }, new[] { food3 }, new[] { ("OnItem_Clicked", 0f, 400f) } }),
                (7, typeof(Tutorial2), new[] { new[] { ("OnNextBtnClicked", 0f, 0f) }, new[] { ("OnItem_Clicked", 0f, 200f) }, new[] { ("OnItem_Clicked", 0f, 400f) } }),
                (8, typeof(Tutorial5), new[] { new[] { ("OnActionQueueButton_Clicked", 0f, 200f) }, new[] { ("OnActionQueueButton_Clicked", 300f, 0f) },
                    new[] { ("OnActionQueueButton_Clicked", 0f, -200f) }, new[] { ("OnActionDequeuButton_Clicked", 0f, -200f) } }),
                (9, typeof(Tutorial9), new[] { new[] { ("Click", 0f, 0f) } }),
            };
            foreach (var (level, type, steps) in implementations)
            {
                // Each tutorial gets its own object under the manager, with its level number set
                // and a Steps child that holds its step objects.
                var go = Obj(type.Name, manager.gameObject, false);
                var tutorial = (TutorialImplementation)go.AddComponent(type);
                tutorial.level = level;
                var view = Obj(type.Name + "Steps", go);
                // Steps count from 1 to match the localization key tutorial_<level>_<step>, so
                // level 2 step 3 reads tutorial_2_3.
                for (int i = 1; i <= steps.Length; i++)
                {
                    var step = Obj(type.Name + "Step" + i, view, false);
                    Text(type.Name + "Hint" + i, step, LocalizationManager.GetLocalizedString("tutorial_" + level + "_" + i));
                    var buttons = steps[i - 1];
                    for (int b = 0; b < buttons.Length; b++)
                    {
                        // Button names get a _b suffix only when a step has more than one button:
                        // level 2's third step makes Tutorial2lvlButton3_1 and
                        // Tutorial2lvlButton3_2, and every other step has a single
                        // Tutorial2lvlButton<i> style name without suffix.
                        var button = Button(type.Name + "Button" + i + (buttons.Length > 1 ? "_" + (b + 1) : ""), step, tutorial, buttons[b].handler);
                        // The step's x and y are set as world position, not local.
                        button.transform.position = new Vector3(buttons[b].x, buttons[b].y, 0);
                    }
                    // steps holds the step objects in order, so steps[k] is step k + 1.
                    tutorial.steps.Add(step);
                }
            }
            // In level 2's third step the hint text is child 0 and its two buttons are children 1
            // and 2, because the loop makes the hint before the buttons; Ferm1 and Ferm2 are
            // therefore the OnFerm1Clicked and OnFerm2Clicked buttons.
            var ferms = manager.GetComponentsInChildren<Tutorial2lvl>(true)[0];
            ferms.Ferm1 = ferms.steps[2].transform.GetChild(1).gameObject;
            ferms.Ferm2 = ferms.steps[2].transform.GetChild(2).gameObject;
            // steps[1] is level 4's second step, the one with the OnWorkClick button.
            Obj("Level4Hint", manager.GetComponentsInChildren<Tutorial4lvl>(true)[0].steps[1]).AddComponent<PanelTutorialLevel4>();
            var boost = manager.GetComponentsInChildren<Tutorial9>(true)[0];
            // Level 9 has a single step, and its transform becomes TutorBody.
            boost.TutorBody = boost.steps[0].transform;
        }
    }
}
