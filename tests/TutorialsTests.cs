using System.IO;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class TutorialsTests
    {
        static readonly string Level = Play.DataLevel("workers");

        /// <summary>Starts the workers level as the given main level, with that level's tutorial.</summary>
        static Play AtLevel(int level, string file = null)
        {
            var play = new Play();
            play.Do("call NameInput set_Text Bob", "click NewPlayerOk");
            Player.I.MaxAvailableLevel = level;
            Player.I.CurrentLevel = level;
            play.StartLevel(file ?? Level);
            play.Do("wait 0.5");
            return play;
        }

        /// <summary>Puts the step's button over a map object, as the step's picture is drawn over it.</summary>
        static string Over(string tutorial, int step, string mapObject)
        {
            Play.Find(tutorial + "Button" + step).transform.position = Play.Find(mapObject).transform.position;
            return tutorial + "Button" + step;
        }

        static bool Shown(string tutorial, int step) { return Play.Find(tutorial + "Step" + step).activeSelf; }

        [Fact]
        public void Tutorial2lvlSendsTheWorkerThenPointsAtTheSawmill()
        {
            using (var play = AtLevel(2))
            {
                play.Do("call Tutorial2lvl OnItem_Clicked " + Over("Tutorial2lvl", 1, "Obst_Wood01_3"));
                Assert.False(Shown("Tutorial2lvl", 1));
                play.Do("wait 10");
                Assert.True(Shown("Tutorial2lvl", 2));
                play.Do("call Tutorial2lvl OnSawmillClicked " + Over("Tutorial2lvl", 2, "Obj_Mill01_2"));
                Assert.True(Shown("Tutorial2lvl", 3));
            }
        }

        [Fact]
        public void Tutorial3lvlGoesOnWhenTheResourcesAreThere()
        {
            using (var play = AtLevel(3))
            {
                Assert.True(Shown("Tutorial3lvl", 1));
                play.Do("call Tutorial3lvl OnItem_Clicked " + Over("Tutorial3lvl", 1, "Obst_Wood01_3"));
                Assert.Equal(1, Play.Get<Tutorial3lvl>("Tutorial3lvl").CurrentStep);
                Assert.False(Play.Find("UIBlocker").activeSelf);
            }
        }

        [Fact]
        public void Tutorial4lvlAndTutorial5lvlWaitForTheBoost()
        {
            using (var play = AtLevel(4))
            {
                play.Do("wait 61", "call Tutorial4lvl OnBtnOkClick " + Over("Tutorial4lvl", 1, "Obj_House01_1"));
                Assert.True(Shown("Tutorial4lvl", 2));
                play.Do("call Tutorial4lvl OnWorkClick");
                Assert.True(Shown("Tutorial4lvl", 3));
                Assert.Equal(2f, BoostsManager.I.WorkSpeedCoeff);
            }
            using (var play = AtLevel(5))
            {
                play.Do("wait 61", "call Tutorial5lvl OnBtnOkClick " + Over("Tutorial5lvl", 1, "Obj_House01_1"));
                Assert.True(Shown("Tutorial5lvl", 2));
                play.Do("call Tutorial5lvl OnHideStepClick");
                Assert.False(Shown("Tutorial5lvl", 2));
                Assert.Equal(2f, BoostsManager.I.WorkSpeedCoeff);
            }
        }

        [Fact]
        public void Tutorial1AndTutorial2FollowTheWorkerHome()
        {
            using (var play = AtLevel(6, Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets", "Levels", "level_01.json")))
            {
                play.Do("call Tutorial1 OnItem_Clicked " + Over("Tutorial1", 1, "Obst_Stone01_3"), "wait 10");
                Assert.True(Shown("Tutorial1", 2));
            }
            using (var play = AtLevel(7))
            {
                play.Do("call Tutorial2 OnNextBtnClicked");
                Assert.True(Shown("Tutorial2", 2));
                play.Do("call Tutorial2 OnItem_Clicked " + Over("Tutorial2", 2, "Obst_Wood01_3"), "wait 10");
                Assert.True(Shown("Tutorial2", 3));
            }
        }

        [Fact]
        public void Tutorial5QueuesAnActionThenStopsTheTimeUntilItIsTaken()
        {
            using (var play = AtLevel(8))
            {
                play.Do("call Tutorial5 OnActionQueueButton_Clicked " + Over("Tutorial5", 1, "Obst_Wood01_3"), "wait 1");
                Assert.True(Shown("Tutorial5", 2));
                Assert.Equal(0f, AppTimer.I.gameTimeScale);
                play.Do("call Tutorial5 OnActionDequeuButton_Clicked " + Over("Tutorial5", 2, "Obst_Wood01_3"));
                Assert.True(Shown("Tutorial5", 3));
                Assert.Equal(1f, AppTimer.I.gameTimeScale);
            }
        }

        [Fact]
        public void Tutorial9ShowsItsHintWhenTheBoostIsReady()
        {
            using (var play = AtLevel(9))
            {
                var body = Play.Get<Tutorial9>("Tutorial9").TutorBody;
                Obj(body, "Tutorial9Arrow");
                play.Do("wait 61");
                Assert.True(body.GetChild(0).gameObject.activeSelf);
                Assert.True(Play.Find("UIBlocker").activeSelf);
                play.Do("call Tutorial9 Click");
                Assert.True(BoostsManager.I.boosts[BoostsManager.BoostType.WorkSpeed].isWorking);
            }
        }

        static void Obj(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.SetActive(false);
        }

        [Fact]
        public void LevelsWithoutATutorialHideItsButton()
        {
            using (var play = AtLevel(10))
            {
                Assert.False(Play.Find("TutorialButton").activeSelf);
            }
        }
    }
}
