/*
 * Each test starts a Play session and tries a click that the engine should refuse. It checks the
 * reason text that Play.Refused returns, then checks that the game state did not move.
 */
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>A click reaches only what the engine would let it reach.</summary>
    public class ClickTests
    {
        [Fact]
        public void AHiddenObjectTakesNoClick()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                Assert.Contains("is hidden", play.Refused("Tutorial1lvlButton2"));
                Assert.Equal(0, Play.Get<Tutorial1lvl>("Tutorial1lvl").CurrentStep);
            }
        }

        [Fact]
        public void AButtonWhoseColliderIsOffTakesNoClick()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                play.PlayLevel1();
                // After the first level is played through, the finish panel is open and Pause
                // takes no clicks.
                Assert.Contains("takes no clicks", play.Refused("Pause"));
                Assert.Contains("Windows: FinishPanel", play.Show());
            }
        }

        [Fact]
        public void ADisabledOrNotInteractableButtonTakesNoClick()
        {
            using (var play = new Play())
            {
                // Three profiles are made one after another. After the third, NewPlayer is off,
                // and the id count shows that no fourth profile was made.
                play.Do("call NameInput set_Text Ann", "click NewPlayerOk", "click Profiles", "click NewPlayer", "call NameInput set_Text Bob", "click NewPlayerOk",
                    "click NewPlayer", "call NameInput set_Text Cid", "click NewPlayerOk");
                Assert.Contains("is off", play.Refused("NewPlayer"));
                Assert.Equal(3, Player.I.Ids.Count);
                play.Do("click PlayersOk", "click Extras", "click ExtrasGuide");
                Assert.Contains("is off", play.Refused("GuideRight"));
                play.Do("click GuideLevels");
                // The second guide level button is off, while the first can still be clicked.
                Assert.Contains("is off", play.Refused("GuideLevel(Clone)#2"));
                play.Do("click GuideLevel(Clone)#1");
            }
        }

        [Fact]
        public void AnOpenWindowTakesTheClicksBehindIt()
        {
            using (var play = new Play())
            {
                // No step runs first, so NewPlayerPanel is open from the start and the scene stays
                // MainMenu.
                Assert.Contains("is behind NewPlayerPanel", play.Refused("Play"));
                Assert.Equal("MainMenu", Engine.SceneName);
            }
        }
    }
}
