/*
 * Checks in-level features of the first level: boosts and their cool-down, the level-1 tutorial,
 * trophies earned on finishing, and the periodic highlighting of objects whose action can be done.
 * Each test starts the level through Play.StartLevel and advances game time with wait commands, so
 * every asserted state depends on the sum of the waits before it.
 */
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class LevelExtrasTests
    {
        [Fact]
        public void BoostsCoolDownWorkAndFreezeTheTimer()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                var speed = Play.Get<UIBoostItem>("BoostWorkSpeed");
                // Thirty seconds in, the work-speed boost is still cooling down and its cool-down
                // line shows, so a click does not start it.
                play.Do("wait 30");
                Assert.False(speed.boost.isReadyToUse);
                Assert.True(Play.Find("sprite_coolDownLine").activeSelf);
                play.Do("click BoostWorkSpeed");
                Assert.False(speed.boost.isWorking);
                // After 61 seconds in all it is ready; while working it doubles work speed and
                // shows the work-time bar, and 21 seconds later the coefficient is back to 1.
                play.Do("wait 31");
                Assert.True(speed.boost.isReadyToUse);
                play.Do("click BoostWorkSpeed");
                Assert.True(speed.boost.isWorking);
                Assert.Equal(2f, BoostsManager.I.WorkSpeedCoeff);
                Assert.True(Play.Get<tk2dUIProgressBar>("workTimeProgressBar").gameObject.activeSelf);
                play.Do("wait 21");
                Assert.Equal(1f, BoostsManager.I.WorkSpeedCoeff);

                // The waits total 91 seconds when time is frozen. At 131 seconds the level still
                // has three stars, although LevelTests sees the first star go just after 120, and
                // five seconds later it drops to two.
                play.Do("wait 9", "click BoostFreezeTime");
                Assert.True(BoostsManager.I.boosts[BoostsManager.BoostType.FreezeTime].isWorking);
                play.Do("wait 40");
                Assert.Equal(3, Player.I.currStarsAmount);
                play.Do("wait 5");
                Assert.Equal(2, Player.I.currStarsAmount);
            }
        }

        [Fact]
        public void TheLevelsTutorialShowsItsStepsAndPassesClicksOn()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                Assert.True(Play.Find("Tutorial1lvlStep1").activeSelf);
                // After 13 seconds the tutorial button is clicked; the click also reaches the
                // game, sending the house's first worker to the food, and step 1 hides. Step 2
                // appears 10 seconds later.
                play.Do("wait 13", "click Tutorial1lvlButton1", "wait 0.5");
                Assert.False(Play.Find("Tutorial1lvlStep1").activeSelf);
                Assert.Equal("Res_Food(Clone)", ObjectsManager.I.Houses.First().workers[0].target.name);
                play.Do("wait 10");
                Assert.True(Play.Find("Tutorial1lvlStep2").activeSelf);
            }
            using (var play = new Play())
            {
                play.Do("call NameInput set_Text Bob", "click NewPlayerOk");
                // With the tutorial switched off before the level starts, step 1 is not active.
                Player.I.TutorialEnabled = false;
                play.StartLevel();
                Assert.False(Play.Find("Tutorial1lvlStep1").activeInHierarchy);
            }
        }

        [Fact]
        public void FinishingEarnsTrophiesShownOneAfterAnother()
        {
            using (var play = new Play())
            {
                play.Do("call NameInput set_Text Bob", "click NewPlayerOk");
                // Levels 2 to 5 already hold three stars, so winning level 1 with three makes five
                // such levels and earns Expert5, which the popup then shows.
                for (int i = 1; i < 5; i++) Player.I.levelStars[i] = 3;
                play.StartLevel();
                play.PlayLevel1();
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Expert5]);
                Assert.Contains(AchievementType.Expert5, AchievementManager.I.earnedList);
                Assert.Equal(AchievementType.Expert5, Play.Get<GameAchievementPanel>("AchievementPopup").trophieIcon.type);
                // After a restart the trophy value is still 1 rather than counted again.
                play.Restart();
                Assert.Equal(1, Player.I.achievements[(int)AchievementType.Expert5]);
            }
        }

        [Fact]
        public void ObjectsWhoseActionCanBeDoneAreHighlightedEvery15Seconds()
        {
            using (var play = new Play())
            {
                play.StartLevel();
                var stone = Play.Get<HighlightingObject>("Obst_Stone01_3").highlightSprite.gameObject;
                var place = Play.Get<HighlightingObject>("Obj_BuildingPlace_4").highlightSprite.gameObject;
                Assert.False(stone.activeSelf);
                // Polls in 0.1-second steps for at most 16 seconds until the stone's highlight
                // appears. The building place stays unlit, and the stone's highlight is gone 1.1
                // seconds later.
                for (int i = 0; i < 160 && !stone.activeSelf; i++) play.Do("wait 0.1");
                Assert.True(stone.activeSelf);
                Assert.False(place.activeSelf);
                play.Do("wait 1.1");
                Assert.False(stone.activeSelf);
            }
        }
    }
}
