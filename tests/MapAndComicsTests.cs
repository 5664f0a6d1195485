/*
 * Checks the scenes around the comics and the level map: which scene follows which, the music,
 * panel animations, and how map buttons reflect and change Player.I progress. WithProfile creates
 * the profile "Bob" from the main menu, loads the requested scene and waits one second. Tests then
 * click through the scene by object name and check Engine.SceneName along with animator states and
 * object visibility.
 */
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class MapAndComicsTests
    {
        /// <summary>
        /// The caller owns the returned Play and disposes it with using, which resets the engine
        /// and deletes the save folder.
        /// </summary>
        static Play WithProfile(string scene)
        {
            var play = new Play();
            play.Do("call NameInput set_Text Bob", "click NewPlayerOk", "load " + scene, "wait 1");
            return play;
        }

        [Fact]
        public void StartComicsScrollsItsPanelsThenGoesToTheMap()
        {
            using (var play = WithProfile("StartComics"))
            {
                // Do returns everything its lines printed, and "show" runs last, so the music line
                // reflects the state after the one-second wait.
                Assert.Contains("Music: music_comics", play.Do("wait 1", "show"));
                var holder = Play.Find("Panels").transform;
                // One Next click and a 1.2-second wait are expected to move the Panels holder to x
                // = -1600, checked to one decimal place.
                play.Do("click Next", "wait 1.2");
                Assert.Equal(-1600f, holder.localPosition.x, 1);
                // Three Next clicks still leave StartComics loaded. The fourth click leaves for
                // MetaMap within 1.5 seconds.
                play.Do("click Next", "wait 1.2", "click Next", "wait 1.2");
                Assert.Equal("StartComics", Engine.SceneName);
                play.Do("click Next", "wait 1.5");
                Assert.Equal("MetaMap", Engine.SceneName);
                // On the map, two seconds later, the music is expected to be the main menu track
                // again.
                Assert.Contains("Music: music_main_menu", play.Do("wait 2", "show"));
            }
        }

        [Fact]
        public void StartComicsAsksForAProfileWhenThereIsNone()
        {
            using (var play = new Play())
            {
                // Loading StartComics with no profile must still bring up the new player prompt.
                play.Do("load StartComics", "wait 1");
                Assert.Contains("Windows: NewPlayerPanel", play.Show());
            }
        }

        [Fact]
        public void ComicsControllerOpensEachPanelThenChangesScene()
        {
            using (var play = WithProfile("ControllerComics"))
            {
                // One ComicsNext click closes panel 1's IsOpened flag and opens panel 2's.
                // tk2dUIManager is expected to be disabled right after the click.
                play.Do("click ComicsNext");
                Assert.False(Play.Get<Animator>("ComicsPanel1").GetBool("IsOpened"));
                Assert.True(Play.Get<Animator>("ComicsPanel2").GetBool("IsOpened"));
                Assert.False(tk2dUIManager.Instance.enabled);
                // With default progress, clicking past the last panel leads to MetaMap. After
                // MaxAvailableLevel is set to 3 and CurrentLevel to 2, the same clicks lead to
                // Game_temp.
                play.Do("click ComicsNext", "click ComicsNext", "wait 0.1");
                Assert.Equal("MetaMap", Engine.SceneName);
                Player.I.MaxAvailableLevel = 3;
                Player.I.CurrentLevel = 2;
                play.Do("load ControllerComics", "click ComicsNext", "click ComicsNext", "click ComicsNext", "wait 0.1");
                Assert.Equal("Game_temp", Engine.SceneName);
            }
        }

        [Fact]
        public void ComicsListsShowTheirDescriptionsThenMoveOn()
        {
            using (var play = WithProfile("ListComics"))
            {
                // Each click is expected to move the description animators into their "Show"
                // state. By the third click the second list is active, and ComicsSkip goes
                // straight to MetaMap.
                play.Do("click ComicsNext");
                Assert.Equal("Show", Play.Get<Animator>("Description1_2").CurrentState);
                play.Do("click ComicsNext", "click ComicsNext");
                Assert.True(Play.Find("ComicsList2").activeSelf);
                Assert.Equal("Show", Play.Get<Animator>("Description2_1").CurrentState);
                play.Do("click ComicsSkip", "wait 0.1");
                Assert.Equal("MetaMap", Engine.SceneName);
            }
        }

        [Fact]
        public void FinalComicsStepsWithTheFaderThenGoesToTheMap()
        {
            using (var play = WithProfile("FinalComics"))
            {
                // The first click starts the Fader and disables the button, so a second click is
                // refused. Half a second later scene 2 replaces scene 1.
                play.Do("click FinalComics");
                Assert.Equal("Start", Play.Get<Animator>("Fader").CurrentState);
                Assert.False(Play.Get<UnityEngine.UI.Button>("FinalComics").enabled);
                play.Refused("FinalComics");
                play.Do("wait 0.5");
                Assert.True(Play.Find("ComicsScene2").activeSelf);
                Assert.False(Play.Find("ComicsScene1").activeSelf);
                // Two more clicks half a second apart put the Fader into "Exit", and MetaMap is
                // loaded 1.1 seconds later.
                play.Do("click FinalComics", "wait 0.5", "click FinalComics");
                Assert.Equal("Exit", Play.Get<Animator>("Fader").CurrentState);
                play.Do("wait 1.1");
                Assert.Equal("MetaMap", Engine.SceneName);
            }
        }

        [Fact]
        public void MapButtonsShowProgressAndSelectOpenLevels()
        {
            using (var play = WithProfile("MetaMap"))
            {
                // Progress is written to Player.I and MetaMap is then reloaded, so the buttons are
                // built from these values.
                Player.I.MaxAvailableLevel = 3;
                Player.I.levelStars[0] = 2;
                Player.I.MaxAvailableLevelBonus = 2;
                Player.I.levelStarsBonus[0] = 1;
                play.Do("load MetaMap", "wait 0.1");
                var shown = play.Show();
                Assert.Contains("Level1: selected, stars 2", shown);
                Assert.Contains("Level3: open, stars 0", shown);
                Assert.Contains("BonusLevel1: selected, stars 1", shown);
                // Level4 is past MaxAvailableLevel, so it is left out of the summary and its
                // number uses DisableNumberColor.
                Assert.DoesNotContain("Level4:", shown);
                Assert.Equal(MetaMapManager.I.DisableNumberColor, Play.Get<MapLevelButton>("Level4").LevelNumber.color);

                // Clicking a locked level keeps CurrentLevel at 1. An open level becomes current
                // and switches to classic mode, and a bonus level switches to bonus mode.
                play.Do("click Level4");
                Assert.Equal(1, Player.I.CurrentLevel);
                play.Do("click Level3");
                Assert.Equal(3, Player.I.CurrentLevel);
                Assert.Contains("Level3: selected", play.Show());
                Assert.Equal(LevelsModeEnum.classicLevels, Player.I.SelectedLevelsMode);
                play.Do("click BonusLevel2");
                Assert.Equal(2, Player.I.CurrentLevelBonus);
                Assert.Equal(LevelsModeEnum.bonusLevels, Player.I.SelectedLevelsMode);

                // PlayLevel loads the game scene for the current selection.
                play.Do("click PlayLevel", "wait 0.1");
                Assert.Equal("Game_temp", Engine.SceneName);
            }
        }
    }
}
