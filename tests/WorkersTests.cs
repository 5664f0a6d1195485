/*
 * Drives levels through Play's text commands and checks workers, panels, resources and effects
 * with xUnit facts. Each fact opens a level in a using block, so the Play instance is disposed
 * when the fact ends. It then issues click and wait commands through Do and reads state back from
 * singletons such as Player.I, ActionsQueueManager.I and TaskManager.I. Most facts use Start for
 * level_04; the rest load level_09 or a level built from inline object JSON. The asserted numbers
 * depend on command order, since each wait advances the game before the next check.
 */
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class WorkersTests
    {
        /// <summary>
        /// Loads level_04, whose object names (Obst_Wood01_3, Res_Stone_7, Obj_Mill01_2 and others)
        /// most facts below use.
        /// </summary>
        static Play Start() { return Play.InLevel("level_04"); }

        static T Obj<T>(string name) where T : Component { return Play.Get<T>(name); }

        [Fact]
        public void ClickShowsTheInfoOrWhyTheActionCantBeDone()
        {
            using (var play = Start())
            {
                // The wood click spends food and opens the info panel, whose text Show returns
                // with an InfoGive2 row.
                play.Do("click Obst_Wood01_3");
                Assert.Contains("InfoGive2: 10", play.Show());
                Assert.Equal(new Vector2(0, 300), (Vector2)Play.Find("InfoPanelsContainer").transform.position);
                play.Do("click Obj_Statue_4");
                // The statue click raises the NoWay panel instead of queueing the action, and both
                // panel containers shift as asserted below.
                Assert.True(Play.Find("NoWayPanel").activeSelf);
                Assert.Equal(new Vector2(0, 384 - 50), (Vector2)Play.Find("ActionPanelsContainer").transform.position);
                Assert.Equal(new Vector2(0, 384 - 80), (Vector2)Play.Find("InfoPanelsContainer").transform.position);
                Assert.DoesNotContain(ActionsQueueManager.I.Queue, a => a.obj.name == "Obj_Statue_4");
                // The NoWay panel hides itself within five seconds of game time.
                play.Do("wait 5");
                Assert.False(Play.Find("NoWayPanel").activeSelf);

                Assert.Equal("building_enough_resources_to_upgrade", Obj<tk2dSprite>("UpgradeIcon").CurrentSprite.name);
                Assert.False(Play.Find("UpgradeIcon") != null && Play.Find("Obj_Mill01_2").transform.Find("UpgradeIcon").gameObject.activeSelf);
                // Food is 45 here because the wood click took 5 of the starting 50, so taking 45
                // more leaves 0 and switches the upgrade icon to its not-enough sprite.
                Player.I.DecreaseResources(new ResourcesAmount { food = 45 });
                Assert.Equal("building_not_enough_resources_to_upgrade", Obj<tk2dSprite>("UpgradeIcon").CurrentSprite.name);
                // With no food the house upgrade can't be paid: its first missing slot shows 10
                // and food stays at 0.
                play.Do("click Obj_House01_1");
                Assert.True(Play.Find("NoResourcesPanel1").activeSelf);
                Assert.Equal("10", Obj<tk2dTextMesh>("Missing1_1").text);
                Assert.Equal(0, Player.I.ResourcesHave.food);
            }
        }

        [Fact]
        public void AUnitWalksWorksAppliesTheResultAndGoesHome()
        {
            using (var play = Start())
            {
                var worker = ObjectsManager.I.Houses.First().workers[0];
                // Half a second in, the worker has left home and is walking, and food already
                // shows the 5 charged at the click.
                play.Do("click Obst_Wood01_3", "wait 0.5");
                Assert.Contains("InfoTitle2:", play.Show());
                Assert.Equal(45, Player.I.ResourcesHave.food);
                Assert.False(worker.isAtHome);
                Assert.Contains("(walking)", worker.State);
                // At 3 seconds the worker is working with its panel up. At 6 the obstacle is gone,
                // wood is 60, the first task counter is 1 and path point 4 no longer blocks. At 11
                // the worker is home and inactive.
                play.Do("wait 2.5");
                Assert.Contains("(working)", worker.State);
                Assert.True(worker.currWorkPanel.gameObject.activeSelf);
                play.Do("wait 3");
                Assert.Null(Play.Find("Obst_Wood01_3"));
                Assert.DoesNotContain("InfoTitle", play.Show());
                Assert.Equal(60, Player.I.ResourcesHave.wood);
                Assert.Equal(1, TaskManager.I.taskHaveAmount[0]);
                Assert.False(PathGraph.I.GetPoint(4).IsObstaclePoint);
                play.Do("wait 5");
                Assert.True(worker.isAtHome);
                Assert.False(worker.gameObject.activeSelf);
            }
        }

        [Fact]
        public void QueuedActionsWaitForAFreeUnitAndPortalsCarryIt()
        {
            using (var play = Start())
            {
                var worker = ObjectsManager.I.Houses.First().workers[0];
                // The second click arrives while the only worker is busy, so it stays queued until
                // the first job ends.
                play.Do("click Obst_Wood01_3", "click Res_Stone_7");
                Assert.Single(ActionsQueueManager.I.Queue);
                play.Do("wait 9");
                Assert.Empty(ActionsQueueManager.I.Queue);
                Assert.Equal("Res_Stone_7", worker.target.name);
                // Collecting the stone gives 25 stone and sets the second task counter to 5.
                play.Do("wait 6");
                Assert.Null(Play.Find("Res_Stone_7"));
                Assert.Equal(25, Player.I.ResourcesHave.stone);
                Assert.Equal(5, TaskManager.I.taskHaveAmount[1]);
            }
        }

        [Fact]
        public void WhileTheTimeStandsAClickQueuesAndASecondClickTakesItBack()
        {
            using (var play = Start())
            {
                // With the time scale at zero the worker can't set out, so the click stays queued
                // even after a wait, though its food cost is already taken.
                AppTimer.I.gameTimeScale = 0f;
                play.Do("click Obst_Wood01_3", "wait 1");
                Assert.Equal("Obst_Wood01_3", ActionsQueueManager.I.Queue.Single().obj.name);
                Assert.Equal(45, Player.I.ResourcesHave.food);
                // A second click on the queued object removes it and returns the 5 food, back to
                // 50.
                play.Do("click Obst_Wood01_3");
                Assert.Empty(ActionsQueueManager.I.Queue);
                Assert.Equal(50, Player.I.ResourcesHave.food);
            }
        }

        [Fact]
        public void QueuedActionsAreDoneInTheOrderTheyWereQueued()
        {
            using (var play = Start())
            {
                // Both clicks queue while time stands still; once time runs, the first one queued
                // goes to the worker and the second stays queued.
                AppTimer.I.gameTimeScale = 0f;
                play.Do("click Res_Stone_7", "click Obst_Wood01_3");
                AppTimer.I.gameTimeScale = 1f;
                play.Do("wait 0.1");
                Assert.Equal("Res_Stone_7", ObjectsManager.I.Houses.First().workers[0].target.name);
                Assert.Equal("Obst_Wood01_3", ActionsQueueManager.I.Queue.Single().obj.name);
            }
        }

        [Fact]
        public void BuildingsUpgradeAndRestorablesRestore()
        {
            using (var play = Start())
            {
                // The upgrade replaces Obj_House01_1 with an Obj_House02 that holds two workers
                // and then offers no action.
                play.Do("click Obj_House01_1", "wait 8");
                Assert.Null(Play.Find("Obj_House01_1"));
                var house = ObjectsManager.I.Houses.First(h => h.IsHouse);
                Assert.Equal(ObjectType.Obj_House02, house.ObjectType);
                Assert.Equal(2, house.workers.Count);
                Assert.Equal(2, Player.I.ResourcesHave.worker);
                Assert.Equal(1, TaskManager.I.taskHaveAmount[2]);
                Assert.Equal(ActionType.Act_None, GameLogicManager.I.GetAvailableAction(house));

                // With the wood cleared first, the later statue click restores it, ending with
                // isRestore set and the statue sprite shown.
                play.Do("click Obst_Wood01_3", "wait 8", "click Obj_Statue_4", "wait 12");
                Assert.True(Obj<Statue>("Obj_Statue_4").isRestore);
                Assert.Equal("statue", Obj<Statue>("Obj_Statue_4").spriteObject.CurrentSprite.name);
            }
        }

        [Fact]
        public void ABrokenWellOrFarmPlacedByTheLevelIsRestoredByAWorker()
        {
            using (var play = Play.InLevel("level_09"))
            {
                // level_09 places this water column already destroyed; a worker restores it within
                // 15 seconds, after which it offers no action.
                var well = Obj<WaterColumn>("Obj_WaterColumn_3");
                Assert.True(well.isDestroyed);
                play.Do("click Obj_WaterColumn_3", "wait 15");
                Assert.False(well.isDestroyed);
                Assert.Equal(1, TaskManager.I.taskHaveAmount[0]);
                Assert.Equal(ActionType.Act_None, GameLogicManager.I.GetAvailableAction(well));
            }
        }

        [Fact]
        public void TheInfoPanelGoesWithTheObjectItWasShownFor()
        {
            using (var play = Play.InLevel("level_09"))
            {
                // Once the wood obstacle clicked between the two water column clicks is removed,
                // no Info text remains in Show.
                play.Do("click Obj_WaterColumn_3", "wait 12", "click Obst_Wood01_4", "click Obj_WaterColumn_3", "wait 12");
                Assert.Null(Play.Find("Obst_Wood01_4"));
                Assert.DoesNotContain("Info", play.Show());
            }
        }

        [Fact]
        public void TheCastlesFiveKindCostIsShownAndPaidAndARestoredAltarMakesWhatItsRowGives()
        {
            // The inline level places objects of types 3, 74 and 62 at path points 1, 3 and 6; the
            // facts below use the last two as Obj_Castle_2 and Obj_Altar_3.
            using (var play = Play.InLevelWith("""
                { "id": 1, "type": 3, "path_point": 1 }, { "id": 2, "type": 74, "path_point": 3 }, { "id": 3, "type": 62, "path_point": 6 }
                """))
            {
                var worker = ObjectsManager.I.Houses.Single().workers[0];
                play.Do("click Obj_Castle_2");
                // The castle click shows 5 in its fifth need row, sends the only worker there and
                // takes the cost, leaving the four amounts checked next.
                Assert.Contains("InfoNeed5_5: 5", play.Show());
                Assert.Equal("Obj_Castle_2", worker.target.name);
                Assert.Equal(new[] { 40, 30, 30, 45 }, new[] { Player.I.ResourcesHave.food, Player.I.ResourcesHave.wood, Player.I.ResourcesHave.stone, Player.I.ResourcesHave.gem });

                var altar = Obj<Altar>("Obj_Altar_3");
                // The first 20 seconds finish the castle while the altar has no product yet; the
                // next 20 restore the altar, and its product names Obj_Altar as its creator.
                play.Do("click Obj_Altar_3", "wait 20");
                Assert.True(Obj<Castle>("Obj_Castle_2").isRestore);
                Assert.Null(altar.product);
                play.Do("wait 20");
                Assert.True(altar.isRestored);
                var product = (Obstacle)altar.product;
                Assert.Equal(ObjectType.Obj_Altar, product.creator);
                // The product's type minus Res_Food gives its resource kind's index in
                // ResourcesHave, and collecting it adds 5 to that kind.
                var kind = (int)product.ObjectType - (int)ObjectType.Res_Food;
                var before = Player.I.ResourcesHave[kind];
                play.Do("click " + product.name, "wait 8");
                Assert.Equal(before + 5, Player.I.ResourcesHave[kind]);
            }
        }

        [Fact]
        public void ProductionBuildingsProduceAndAHumoristDoublesThem()
        {
            using (var play = Start())
            {
                var mill = Obj<ProductionBuilding>("Obj_Mill01_2");
                // Within 14 seconds the mill makes a product without any click.
                play.Do("wait 14");
                Assert.NotNull(mill.product);
                Assert.Equal(ObjectType.Obj_Mill01, ((Obstacle)mill.product).creator);
                // Clicking the mill gives it a humorist, which sets its boost scale to 2.
                play.Do("click Obj_Mill01_2", "wait 5");
                Assert.NotNull(mill.CurrentHumorist);
                Assert.Equal(2f, mill.HumoristBoostScale);
                // The product made before the boost raises food to 55; the next carries a reward
                // multiplier of 2, so collecting it adds 10 and food reaches 65.
                play.Do("click Res_Food(Clone)", "wait 8");
                Assert.Equal(55, Player.I.ResourcesHave.food);
                play.Do("wait 7");
                Assert.Equal(2, mill.product.RewardMultiplier);
                play.Do("click Res_Food(Clone)", "wait 8");
                Assert.Equal(65, Player.I.ResourcesHave.food);
            }
        }

        [Fact]
        public void TheMarketTradesWhenThePlayerHasEnough()
        {
            using (var play = Start())
            {
                // One market click takes 5 food, from 50 to 45, and leaves wood at 53.
                play.Do("click Obj_Market_9");
                Assert.Equal(45, Player.I.ResourcesHave.food);
                Assert.Equal(53, Player.I.ResourcesHave.wood);
                // Taking 43 leaves 2 food, too little to trade, so the second click changes
                // nothing and shows the no-resources panel.
                Player.I.DecreaseResources(new ResourcesAmount { food = 43 });
                play.Do("click Obj_Market_9");
                Assert.Equal(2, Player.I.ResourcesHave.food);
                Assert.True(Play.Find("NoResourcesPanel1").activeSelf);
            }
        }

        [Fact]
        public void TheLevelWaitsForPlayingEffectsBeforeItFinishes()
        {
            using (var play = Start())
            {
                // A new effect keeps CanFinishLevel false until it has played out; two seconds are
                // enough, after which the reference compares equal to null.
                var effect = EffectManager.I.CreateEffect(EffectType.kEffect_CommonMagic);
                Assert.False(EffectManager.I.CanFinishLevel());
                play.Do("wait 2");
                Assert.True(EffectManager.I.CanFinishLevel());
                Assert.True(effect == null);
            }
        }
    }
}
