/*
 * Plays the in-level tutorials of shipped main levels 2 to 10 and checks which step objects are
 * showing as buttons are clicked and game time passes. AtLevel creates a profile, makes the given
 * level current and starts it. Tests also check side effects such as time scale, the action queue,
 * boosts, path points and the UI blocker. Two tests run two levels one after the other, each in
 * its own Play, and the first is disposed before the second starts.
 */
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class TutorialsTests
    {
        /// <summary>Starts the shipped main level with that level's tutorial.</summary>
        static Play AtLevel(int level)
        {
            // The profile is created first, because the progress written next is stored on
            // Player.I for the selected player.
            var play = new Play();
            play.Do("call NameInput set_Text Bob", "click NewPlayerOk");
            Player.I.MaxAvailableLevel = level;
            Player.I.CurrentLevel = level;
            // StartLevel leaves LevelFile null, and CurrentLevel is not 1, so the character intro
            // clicks are skipped.
            play.StartLevel();
            play.Do("wait 0.5");
            return play;
        }

        /// <summary>
        /// ("Tutorial2lvl", 3) looks up the object "Tutorial2lvlStep3".
        /// </summary>
        static bool Shown(string tutorial, int step) { return Play.Find(tutorial + "Step" + step).activeSelf; }

        [Fact]
        public void Tutorial2lvlSendsTheWorkerThenPointsAtTheSawmillAndBothFarms()
        {
            using (var play = AtLevel(2))
            {
                // Step 1 hides on its button, step 2 shows after ten seconds, and step 3 follows
                // its button.
                play.Do("click Tutorial2lvlButton1");
                Assert.False(Shown("Tutorial2lvl", 1));
                play.Do("wait 10");
                Assert.True(Shown("Tutorial2lvl", 2));
                play.Do("click Tutorial2lvlButton2");
                Assert.True(Shown("Tutorial2lvl", 3));
                // Button3_1 hides itself while step 3 stays open. Step 4 appears only after
                // Button3_2 and a 15-second wait.
                play.Do("wait 12", "click Tutorial2lvlButton3_1");
                Assert.False(Play.Find("Tutorial2lvlButton3_1").activeSelf);
                Assert.True(Shown("Tutorial2lvl", 3));
                play.Do("click Tutorial2lvlButton3_2", "wait 15");
                Assert.True(Shown("Tutorial2lvl", 4));
            }
        }

        [Fact]
        public void Tutorial3lvlGoesOnWithTheResourcesThenWithTheBridge()
        {
            using (var play = AtLevel(3))
            {
                // Step 1 is expected to be showing as soon as the level starts, with no click
                // needed.
                Assert.True(Shown("Tutorial3lvl", 1));
                play.Do("click Tutorial3lvlButton1", "wait 8");
                Assert.True(Shown("Tutorial3lvl", 2));
                // During step 2 the UIBlocker is expected to be off.
                Assert.False(Play.Find("UIBlocker").activeSelf);
                play.Do("click Tutorial3lvlButton2", "wait 14");
                Assert.True(Shown("Tutorial3lvl", 3));
                // At step 3 the bridge on point 5 no longer has an active collider, point 5 is no
                // longer an obstacle point, and the first task shows one unit of progress.
                Assert.False(Play.Get<MeshCollider>("Obst_Bridge01_4").enabled);
                Assert.False(PathGraph.I.GetPoint(5).IsObstaclePoint);
                Assert.Equal(1, TaskManager.I.taskHaveAmount[0]);
            }
        }

        [Fact]
        public void Tutorial4lvlAndTutorial5lvlWaitForTheBoost()
        {
            using (var play = AtLevel(4))
            {
                // Step 2 is expected after 61 seconds, with Level4Hint 600 units left of the timer
                // panel. The next button sets the work speed coefficient to 2.
                play.Do("click Tutorial4lvlButton1", "wait 61");
                Assert.True(Shown("Tutorial4lvl", 2));
                Assert.Equal(TimerPanel.I.transform.position.x - 600f, Play.Find("Level4Hint").transform.position.x);
                play.Do("click Tutorial4lvlButton2");
                Assert.True(Shown("Tutorial4lvl", 3));
                Assert.Equal(2f, BoostsManager.I.WorkSpeedCoeff);
            }
            // A second Play for level 5, which starts only after the level 4 Play has been
            // disposed.
            using (var play = AtLevel(5))
            {
                play.Do("wait 61", "click Tutorial5lvlButton1");
                Assert.True(Shown("Tutorial5lvl", 2));
                play.Do("click Tutorial5lvlButton2");
                Assert.False(Shown("Tutorial5lvl", 2));
                Assert.Equal(2f, BoostsManager.I.WorkSpeedCoeff);
            }
        }

        [Fact]
        public void Tutorial1AndTutorial2FollowTheWorkerHome()
        {
            using (var play = AtLevel(6))
            {
                // On level 6, step 2 appears twelve seconds after the first button.
                play.Do("click Tutorial1Button1", "wait 12");
                Assert.True(Shown("Tutorial1", 2));
            }
            using (var play = AtLevel(7))
            {
                // On level 7, step 2 follows the first button at once, and step 3 appears ten
                // seconds after the second.
                play.Do("click Tutorial2Button1");
                Assert.True(Shown("Tutorial2", 2));
                play.Do("click Tutorial2Button2", "wait 10");
                Assert.True(Shown("Tutorial2", 3));
            }
        }

        [Fact]
        public void Tutorial5QueuesThreeActionsWhileTheTimeStandsThenOneIsTakenBack()
        {
            using (var play = AtLevel(8))
            {
                // While step 2 shows, the game time scale is 0. Two more buttons set it back to 1
                // and leave two actions queued.
                play.Do("click Tutorial5Button1", "wait 1");
                Assert.True(Shown("Tutorial5", 2));
                Assert.Equal(0f, AppTimer.I.gameTimeScale);
                play.Do("click Tutorial5Button2", "click Tutorial5Button3");
                Assert.Equal(1f, AppTimer.I.gameTimeScale);
                Assert.Equal(2, ActionsQueueManager.I.Queue.Count);
                // Button 4 takes one action back and leaves only the Obst_Stone01_2 action, with
                // food expected at 10.
                play.Do("click Tutorial5Button4");
                Assert.Equal("Obst_Stone01_2", ActionsQueueManager.I.Queue.Single().obj.name);
                Assert.Equal(10, Player.I.ResourcesHave.food);
            }
        }

        [Fact]
        public void Tutorial9ShowsItsHintWhenTheBoostIsReadyEvenIfTurnedOffAndOnMeanwhile()
        {
            using (var play = AtLevel(9))
            {
                Assert.False(Play.Find("Tutorial9Hint1").activeSelf);
                // The tutorial is turned off and on again with confirmations. After a further 51
                // seconds the hint and the UIBlocker must still appear, and Button1 must start the
                // WorkSpeed boost.
                play.Do("click TutorialButton", "click ConfirmYes", "wait 10", "click TutorialButton", "click ConfirmYes", "wait 51");
                Assert.True(Play.Find("Tutorial9Hint1").activeSelf);
                Assert.True(Play.Find("UIBlocker").activeSelf);
                play.Do("click Tutorial9Button1");
                Assert.True(BoostsManager.I.boosts[BoostsManager.BoostType.WorkSpeed].isWorking);
            }
        }

        [Fact]
        public void LevelsWithoutATutorialHideItsButton()
        {
            // Level 10 is expected to hide the tutorial button.
            using (var play = AtLevel(10))
            {
                Assert.False(Play.Find("TutorialButton").activeSelf);
            }
        }
    }
}
