using System.IO;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class TutorialsTests
    {
        static readonly string Level = Path.Combine(System.AppContext.BaseDirectory, "Data", "workers.json");

        [Theory]
        [InlineData(2, "Tutorial2lvl")]
        [InlineData(3, "Tutorial3lvl")]
        [InlineData(4, "Tutorial4lvl")]
        [InlineData(5, "Tutorial5lvl")]
        [InlineData(6, "Tutorial1")]
        [InlineData(7, "Tutorial2")]
        [InlineData(8, "Tutorial5")]
        [InlineData(9, "Tutorial9")]
        public void EachLevelsTutorialStartsAndSteps(int level, string tutorial)
        {
            using (var play = new Play())
            {
                play.Do("call NameInput set_Text Bob", "click NewPlayerOk");
                Player.I.MaxAvailableLevel = level;
                Player.I.CurrentLevel = level;
                play.StartLevel(Level);
                Assert.True(Play.Find("TutorialButton").activeSelf);
                var implementation = (TutorialImplementation)Play.Find(tutorial).GetComponent(typeof(TutorialImplementation));
                Assert.True(Play.Find(tutorial + "Step1").activeSelf);
                play.Do("wait 2");
                implementation.Next();
                Assert.False(Play.Find(tutorial + "Step1").activeSelf);
                Assert.True(implementation.steps.Count == 1 || Play.Find(tutorial + "Step2").activeSelf);
            }
        }

        [Fact]
        public void LevelsWithoutATutorialHideItsButton()
        {
            using (var play = new Play())
            {
                play.Do("call NameInput set_Text Bob", "click NewPlayerOk");
                Player.I.MaxAvailableLevel = 10;
                Player.I.CurrentLevel = 10;
                play.StartLevel(Level);
                Assert.False(Play.Find("TutorialButton").activeSelf);
            }
        }
    }
}
