/*
 * Covers a level scene from loading to leaving: building the grid, objects, resources and tasks
 * from the level file, the opening dialogue and start panel, and the star timer per game mode. It
 * also covers finishing and unlocking, map and bonus levels, in-game hints, the HUD panels,
 * character layout per screen aspect, and the pause and tutorial menus. Tests drive a Play session
 * with click, wait and load commands, read its summary from Show and inspect managers such as
 * Player.I, TaskManager.I and ObjectsManager.I. Tests that change shared state, such as the Screen
 * size or saved player values, set it back or save it themselves.
 */
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class LevelTests
    {
        [Fact]
        public void LoadingBuildsTheLevelFromItsFile()
        {
            using (var play = new Play())
            {
                // Loads the level scene right after naming a player and before any dialogue click,
                // so the asserted state is what the file produced.
                play.Do("call NameInput set_Text Bob", "click NewPlayerOk", "load Game_temp");
                // The file gives a grid of four cells, and the cell at index (0, 1) reports column
                // 1.
                Assert.Equal(4, HexGrid.I.GetComponentsInChildren<HexCell>().Length);
                Assert.Equal(1, HexGrid.I.GetCellByIndex(0, 1).column);
                Assert.Equal("bg_world_1", Background.Instance.backSprite.CurrentSprite.name);
                var shown = play.Show();
                Assert.Contains("Map objects: Obj_House01_1, Obj_Farm01_2, Obst_Stone01_3, Obj_BuildingPlace_4", shown);
                Assert.Contains("Resources: food 5, wood 10, stone 0, gem 0; units: workers 1", shown);
                Assert.Contains("Task Gather food: 0/10", shown);
                // The third end-condition amount is 120, the same second at which the timer test
                // sees the first star lost.
                Assert.Equal(120f, TaskManager.I.endCodtitionAmount03);
                Assert.Single(ObjectsManager.I.Houses.Single().workers);
                // Map object 3 is a building place set to build a mill, and path point 4 is
                // blocked by an obstacle.
                Assert.Equal(ObjectType.Obj_Mill01, ((BuildingArea)ObjectsManager.I.objectsList[3]).objToBuild);
                Assert.True(PathGraph.I.GetPoint(4).IsObstaclePoint);
                // The mill counts as present although only its building place is on the map;
                // House02 does not.
                Assert.True(LevelDataManager.I.IsBuildingPresent(ObjectType.Obj_Mill01));
                Assert.False(LevelDataManager.I.IsBuildingPresent(ObjectType.Obj_House02));
                // Right after loading, the summary reports the level as stopped.
                Assert.Contains("stopped", shown);
            }
        }

        [Fact]
        public void StartPlaysTheDialogueThenTheStartPanelThenTheGame()
        {
            using (var play = new Play())
            {
                // Two seconds after loading, the first replica is up and the task panel already
                // lists the food task.
                play.Do("call NameInput set_Text Bob", "click NewPlayerOk", "load Game_temp", "wait 2");
                Assert.Contains("Replica: Welcome, builder!", play.Show());
                Assert.Contains("Task1: ^cFFFFGather food^c00DF  (10)", play.Show());
                play.Do("click CharOk");
                Assert.Contains("Replica: I am ready to help.", play.Show());
                // Three CharOk clicks in all step through the dialogue and open the start panel
                // for level 1.
                play.Do("click CharOk", "click CharOk");
                var shown = play.Show();
                Assert.Contains("Windows: StartPanel", shown);
                Assert.Contains("StartTitle: Level 1 goals", shown);
                Assert.Contains("StartLandName: Green Valley", shown);
                Assert.Contains("StartTask2: ^cFFFFRemove the stone^cdf9f (1)", shown);
                Assert.Equal("sp_world01", Play.Get<tk2dSprite>("StartPicture").CurrentSprite.name);
                Assert.Contains("Music: music_game_01", shown);
                // The start message holds the game clock at 0 until its Ok is clicked.
                play.Do("click StartOk", "wait 1");
                Assert.Contains("Windows: StartMessage", play.Show());
                Assert.Equal(0f, AppTimer.I.gameTimeScale);
                play.Do("click StartMessageOk");
                Assert.Equal(1f, AppTimer.I.gameTimeScale);
            }
        }

        [Fact]
        public void TimerTakesAStarAtEachStarTimeInTheTimedModeOnly()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                // At 119 seconds three stars remain; by 121 one is lost and by 181 another,
                // matching the 2:00 and 3:00 times the guide lists for level 1.
                play.Do("wait 119");
                Assert.Equal(3, Player.I.currStarsAmount);
                play.Do("wait 2");
                Assert.Equal(2, Player.I.currStarsAmount);
                play.Do("wait 60");
                Assert.Equal(1, Player.I.currStarsAmount);
            }
            using (var play = new Play())
            {
                play.Do("call NameInput set_Text Bob", "click NewPlayerOk");
                // In easy mode the same stretch, 130 seconds, costs no star, and the freeze-time
                // boost is hidden.
                Player.I.ChangeGameMode(GameMode.easyMode);
                play.StartLevel();
                play.Do("wait 130");
                Assert.Equal(3, Player.I.currStarsAmount);
                Assert.False(Play.Find("BoostFreezeTime").activeSelf);
            }
        }

        [Fact]
        public void PlayingToTheFinishKeepsStarsUnlocksAndShowsTheFinish()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                // Winning level 1 stores three stars at index 0 and opens level 2; Continue goes
                // to the map with level 2 as current.
                play.PlayLevel1();
                Assert.True(Object.FindObjectOfType<Farm>().productionCompleted);
                var shown = play.Show();
                Assert.Contains("Windows: FinishPanel", shown);
                Assert.Contains("Task Gather food: 10/0 (met)", shown);
                Assert.Contains("FinishTitle: Excellent!", shown);
                Assert.Contains("FinishLevel: Level 1 goals", shown);
                Assert.True(Play.Find("FinishStar3").activeSelf);
                Assert.Equal(3, Player.I.levelStars[0]);
                Assert.Equal(2, Player.I.MaxAvailableLevel);
                play.Do("click FinishContinue", "wait 2");
                Assert.Equal("MetaMap", Engine.SceneName);
                Assert.Equal(2, Player.I.CurrentLevel);

                // A higher unlock is saved before the scene restarts so the reloaded profile keeps
                // it; winning level 1 again leaves MaxAvailableLevel at 5 instead of setting it to
                // 2.
                Player.I.MaxAvailableLevel = 5;
                Player.I.CurrentLevel = 1;
                Player.I.Save();
                play.Restart("Game_temp");
                Assert.Equal(5, Player.I.MaxAvailableLevel);
                // Repeats the opening sequence of three CharOk clicks, StartOk and StartMessageOk
                // to reach play.
                play.Do("click CharOk", "click CharOk", "click CharOk", "click StartOk", "wait 1", "click StartMessageOk");
                play.PlayLevel1();
                Assert.Equal(5, Player.I.MaxAvailableLevel);
                // FinishRestart reloads the same scene and keeps level 1 current.
                play.Do("click FinishRestart", "wait 2");
                Assert.Equal("Game_temp", Engine.SceneName);
                Assert.Equal(1, Player.I.CurrentLevel);
            }
        }

        [Fact]
        public void LevelTwoAndBonusLevelOneAreWonFromTheMapAndTheGuideOpensAtLevelTwo()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                play.PlayLevel1();
                // Level 2 is chosen on the map; it is won by clearing a wood obstacle, building on
                // place 4 and gathering food six times with nine-second gaps.
                play.Do("click FinishContinue", "wait 2", "click Level2", "click PlayLevel", "wait 2");
                Assert.Contains("StartLevelText: A sawmill will give the village wood.", play.Show());
                play.Do("click StartOk", "wait 1", "click StartMessageOk", "click Obst_Wood01_3", "wait 12", "click Obj_BuildingPlace_4", "wait 14");
                for (int i = 0; i < 6; i++) play.Do("click Res_Food(Clone)", "wait 9");
                Assert.Contains("Windows: FinishPanel", play.Show());
                // Winning level 2 opens level 3.
                Assert.Equal(3, Player.I.MaxAvailableLevel);

                // Bonus level 1 is won the same way and raises the bonus unlock to 2.
                play.Do("click FinishContinue", "wait 2", "click BonusLevel1", "click PlayLevel", "wait 2", "click StartOk", "wait 1",
                    "click StartMessageOk", "click Obj_GardenTree_3", "wait 20", "click Obst_Waterlily_7", "wait 20");
                Assert.Contains("Windows: FinishPanel", play.Show());
                Assert.Equal(2, Player.I.MaxAvailableLevelBonus);

                // Back in the main menu, one GuideLeft click lands the guide on Level 2.
                play.Do("load MainMenu", "wait 1", "click Extras", "click ExtrasGuide", "click GuideLeft");
                Assert.Contains("GuideLevel: Level 2", play.Show());
            }
        }

        [Fact]
        public void TheGameHintsCloseWhenTheTasksAreDone()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                // The game hints show while tasks remain and are closed once level 1 is won.
                Assert.True(Play.Find("GameHints").activeSelf);
                play.PlayLevel1();
                Assert.False(Play.Find("GameHints").activeSelf);
            }
        }

        [Fact]
        public void ThePanelsFollowTheWorkTheResourcesAndTheTasks()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                // 3.5 seconds into removing the stone, the work timer reads 02 and the task still
                // counts 1. Three seconds later the timer is gone, stone reads 5 and the task
                // shows 0 with a different colour code; half a second after that, the task line is
                // removed.
                play.Do("click Obst_Stone01_3", "wait 3.5");
                var shown = play.Show();
                Assert.Contains("WorkTime: 02", shown);
                Assert.Contains("Food: 0", shown);
                Assert.Contains("Task2: ^cFFFFRemove the stone^c00DF  (1)", shown);
                play.Do("wait 3");
                shown = play.Show();
                Assert.DoesNotContain("WorkTime", shown);
                Assert.Contains("Stone: 5", shown);
                Assert.Contains("Task2: ^c440FRemove the stone (0)", shown);
                play.Do("wait 0.5");
                Assert.DoesNotContain("Task2", play.Show());
            }
        }

        [Fact]
        public void TheDialoguesCharactersFitTheScreensAspect()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                Assert.Equal(Vector3.one, Play.Get<HistoryDialogs.CharController>("CharElder(Clone)").Char.scale);
            }
            // Screen size is static shared state. A 1024x768 screen scales the elder to 0.8 and
            // shifts it 60 units left, and finally puts back 1920x1080, the size under which the
            // first block sees scale one, so later tests are unaffected.
            Screen.width = 1024;
            Screen.height = 768;
            try
            {
                using (var play = new Play())
                {
                    play.Do("call NameInput set_Text Bob", "click NewPlayerOk", "load Game_temp");
                    var elder = Play.Get<HistoryDialogs.CharController>("CharElder(Clone)");
                    Assert.Equal(new Vector3(0.8f, 0.8f, 1), elder.Char.scale);
                    Assert.Equal(new Vector3(-60, 0, 0), elder.Char.transform.localPosition);
                }
            }
            finally
            {
                Screen.width = 1920;
                Screen.height = 1080;
            }
        }

        [Fact]
        public void PauseContinuesRestartsAndLeavesAfterConfirming()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                // Pause stops the clock and Continue restarts it; settings opened from pause
                // return to the pause panel.
                play.Do("click Pause");
                Assert.Contains("Windows: PausePanel", play.Show());
                Assert.Equal(0f, AppTimer.I.gameTimeScale);
                play.Do("click PauseContinue");
                Assert.Equal(1f, AppTimer.I.gameTimeScale);
                play.Do("click Pause", "click PauseSettings", "click SettingsOk");
                Assert.Contains("Windows: PausePanel", play.Show());
                // Leaving for the map asks first, and No returns to the pause panel.
                play.Do("click PauseMap");
                Assert.Contains("ConfirmBody: Do you really want to leave the level for the map?", play.Show());
                play.Do("click ConfirmNo");
                Assert.Contains("Windows: PausePanel", play.Show());
                // Confirming a restart reloads the level with the starting resources from the
                // file; confirming the menu option goes to the main menu.
                play.Do("click PauseRestart", "click ConfirmYes", "wait 2");
                Assert.Equal("Game_temp", Engine.SceneName);
                Assert.Contains("Resources: food 5, wood 10", play.Show());
                play.Do("click Pause", "click PauseMenu", "click ConfirmYes", "wait 2");
                Assert.Equal("MainMenu", Engine.SceneName);
            }
        }

        [Fact]
        public void TutorialButtonAndModeChangeAskFirstInALevel()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                Assert.True(Play.Find("TutorialButton").activeSelf);
                // Each tutorial toggle needs a confirmation; once the tutorial is off, the label
                // offers to turn it on and the level-1 hint leaves the hierarchy.
                play.Do("click TutorialButton", "click ConfirmYes");
                Assert.False(Player.I.TutorialEnabled);
                Assert.Equal("Tutorial on", Play.Get<tk2dTextMesh>("TutorialLabel").text);
                Assert.False(Play.Find("Tutorial1lvlHint1").activeInHierarchy);
                play.Do("click TutorialButton", "click ConfirmYes");
                Assert.True(Play.Find("Tutorial1lvlHint1").activeInHierarchy);
                // Picking easy mode does not change the mode until ModeOk and its confirmation,
                // which also restarts the level scene.
                play.Do("click Pause", "click PauseSettings", "click SettingsMode", "click EasyMode");
                Assert.Equal(GameMode.classicMode, Player.I.SelectedGameMode);
                play.Do("click ModeOk");
                Assert.Contains("ConfirmBody: The level will be restarted. Change the game mode?", play.Show());
                play.Do("click ConfirmYes", "wait 2");
                Assert.Equal(GameMode.easyMode, Player.I.SelectedGameMode);
                Assert.Equal("Game_temp", Engine.SceneName);
            }
        }
    }
}
