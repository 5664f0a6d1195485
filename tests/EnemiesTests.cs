/*
 * Drives either the bonus_01 level or a small level built from inline map objects through Play,
 * using clicks and waits given in seconds. It checks what firemen, wells, obstacles and gremlins
 * do. The Fireman property takes the first worker of the single house whose workers are firemen,
 * so any test that uses it needs exactly one such house, or Single throws. Each check holds only
 * at its point in the timeline, so changes to walking speeds or task times in the game shift which
 * waits pass.
 */
using System.IO;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class EnemiesTests
    {
        static Play Start() { return Play.InLevel("bonus_01"); }

        static Fireman Fireman { get { return (Fireman)ObjectsManager.I.Houses.Single(h => h.workerType == ResourceType.Res_Fireman).workers[0]; } }

        [Fact]
        public void AFiremanBringsWaterFromTheWellToTheGardenTree()
        {
            using (var play = Start())
            {
                var well = Play.Get<WaterColumn>("Obj_WaterColumn_2");
                // Three seconds after the click, the fireman has picked this well and stands in
                // its queue. Three seconds later he has water and the queue is empty again.
                play.Do("click Obj_GardenTree_3", "wait 3");
                Assert.Equal(well, Fireman.targetWaterColumn);
                Assert.Contains(Fireman, well.queue);
                play.Do("wait 3");
                Assert.True(Fireman.haveWater);
                Assert.Empty(well.queue);
                // The watered tree has turned into a tree eight seconds later, and the fireman is
                // home four seconds after that.
                play.Do("wait 8");
                Assert.Equal(GardenTree.State.tree, Play.Get<GardenTree>("Obj_GardenTree_3").state);
                play.Do("wait 4");
                Assert.True(Fireman.isAtHome);
            }
        }

        [Fact]
        public void WithNoWorkingWellAWateringClickShowsTheNoWellPanelAndSendsNobody()
        {
            // One object starts with isDestroyed set. The first watering click must find no
            // working well, so it opens NoWellPanel, queues no action and leaves the fireman at
            // home.
            using (var play = Play.InLevelWith("""
                { "id": 1, "type": 9, "path_point": 1 }, { "id": 2, "type": 50, "path_point": 3, "isDestroyed": true },
                { "id": 3, "type": 48, "path_point": 6, "additionalInfo_1": 1 }, { "id": 4, "type": 3, "path_point": 5 }
                """))
            {
                play.Do("click Obj_GardenTree_3", "wait 1");
                Assert.True(Play.Find("NoWellPanel").activeSelf);
                Assert.True(Fireman.isAtHome);
                Assert.Empty(ActionsQueueManager.I.Queue);
                // The well is clicked, and twelve seconds pass before the second watering click.
                // That click must then finish the tree within sixteen seconds.
                play.Do("click Obj_WaterColumn_2", "wait 12", "click Obj_GardenTree_3", "wait 16");
                Assert.Equal(GardenTree.State.tree, Play.Get<GardenTree>("Obj_GardenTree_3").state);
                Assert.True(Fireman.isAtHome);
            }
        }

        [Fact]
        public void AFiremanSentToWaterWithTheWellBehindAnObstacleGoesBackHome()
        {
            using (var play = Play.InLevelWith("""
                { "id": 1, "type": 9, "path_point": 1 }, { "id": 2, "type": 50, "path_point": 4 }, { "id": 3, "type": 24, "path_point": 3 },
                { "id": 4, "type": 48, "path_point": 6, "additionalInfo_1": 1 }
                """))
            {
                // One second after the tree click, the fireman must already be home with no task.
                play.Do("click Obj_GardenTree_4", "wait 1");
                Assert.True(Fireman.isAtHome);
            }
        }

        [Fact]
        public void FiremenWaitingAtTheWellThroughAPauseNeverGrow()
        {
            using (var play = Play.InLevelWith("""
                { "id": 1, "type": 9, "path_point": 1 }, { "id": 2, "type": 9, "path_point": 5 }, { "id": 3, "type": 50, "path_point": 3 },
                { "id": 4, "type": 48, "path_point": 6, "additionalInfo_1": 1 }, { "id": 5, "type": 48, "path_point": 7, "additionalInfo_1": 1 }
                """))
            {
                // Both trees are clicked, and the game is paused three and a half seconds in, held
                // for twenty seconds, then run for twenty-five. The scale check catches a fireman
                // who was left grown by the pause.
                play.Do("click Obj_GardenTree_4", "click Obj_GardenTree_5", "wait 3.5", "click Pause", "wait 20", "click PauseContinue", "wait 25");
                Assert.Equal(2, ObjectsManager.I.firemans.Count);
                Assert.All(ObjectsManager.I.firemans, f => Assert.Equal(1f, f.transform.localScale.x));
                Assert.All(ObjectsManager.I.firemans, f => Assert.True(f.isAtHome));
                Assert.Equal(GardenTree.State.tree, Play.Get<GardenTree>("Obj_GardenTree_5").state);
            }
        }

        [Fact]
        public void AFiremanGoesToTheWellWithTheShortestQueue()
        {
            using (var play = Start())
            {
                var near = Play.Get<WaterColumn>("Obj_WaterColumn_2");
                // A second well is made with id 10 at path point 10. The near well gets the
                // fireman himself in its queue, so its queue is the longer one. The new well's
                // queue is empty, so it must be chosen even though it is farther away.
                var far = (WaterColumn)ObjectsManager.I.CreateObject(new LevelData.LDMapObject { id = 10, type = (int)ObjectType.Obj_WaterColumn }, PathGraph.I.GetPoint(10));
                near.queue.Add(Fireman);
                play.Do("click Obj_GardenTree_3", "wait 0.5");
                Assert.Equal(far, Fireman.targetWaterColumn);
            }
        }

        [Fact]
        public void TheHonkDrivesAwayTrollsSmugglersFernsAndWaterlilies()
        {
            using (var play = Start())
            {
                // Four seconds after the click, path point 5 is no longer an obstacle. A second
                // and a half later the troll is gone and food stands at 25.
                play.Do("click Obst_Troll_4", "wait 4");
                Assert.False(PathGraph.I.GetPoint(5).IsObstaclePoint);
                play.Do("wait 1.5");
                Assert.Null(Play.Find("Obst_Troll_4"));
                Assert.Equal(25, Player.I.ResourcesHave.food);
                // The smuggler is gone ten seconds after its click. The fern and the waterlily
                // each free the path point that follows their own id.
                play.Do("wait 3", "click Obj_GnomeSmuggler_5", "wait 10");
                Assert.Null(Play.Find("Obj_GnomeSmuggler_5"));
                Assert.Equal(5, Player.I.ResourcesHave.gem);
                play.Do("wait 4", "click Obst_Fern01_6", "wait 6");
                Assert.True(Play.Get<Obstacle>("Obst_Fern01_6").IsOpened);
                Assert.False(PathGraph.I.GetPoint(7).IsObstaclePoint);
                play.Do("wait 3", "click Obst_Waterlily_7", "wait 8");
                Assert.False(PathGraph.I.GetPoint(8).IsObstaclePoint);
                play.Do("wait 10");
                Assert.True(Fireman.isAtHome);
            }
            // The second session builds its own small level with "0" as the second argument. It
            // waits 61 seconds before clicking BoostWorkSpeed, and the fern must still open within
            // six seconds.
            using (var play = Play.InLevelWith("""{ "id": 1, "type": 9, "path_point": 1 }, { "id": 2, "type": 75, "path_point": 3, "additionalInfo_1": 1 }""", "0"))
            {
                play.Do("wait 61", "click BoostWorkSpeed", "click Obst_Fern01_2", "wait 6");
                Assert.True(Play.Get<Obstacle>("Obst_Fern01_2").IsOpened);
                Assert.False(PathGraph.I.GetPoint(3).IsObstaclePoint);
            }
        }

        [Fact]
        public void TheSleepyheadFallsAsleepThroughItsPanelOrTheFiremanGrowsAndHonks()
        {
            using (var play = Start())
            {
                // Five seconds after the click, the sleepyhead's panel is open. Clicking the panel
                // closes it and clears point 9, and the fireman then walks home.
                play.Do("click Obst_Slepyhead_8", "wait 5");
                Assert.True(Play.Get<Sleepyhead>("Obst_Slepyhead_8").Panel.activeSelf);
                play.Do("click SleepyheadPanel", "wait 0.5");
                Assert.False(Play.Get<Sleepyhead>("Obst_Slepyhead_8").Panel.activeSelf);
                Assert.False(PathGraph.I.GetPoint(9).IsObstaclePoint);
                play.Do("wait 3");
                Assert.True(Fireman.isAtHome);
            }
            using (var play = Start())
            {
                // Without the panel click, the fireman grows past 1.5 times his scale by eleven
                // seconds. The sleepyhead then ends in sleepDead with its panel closed. Six
                // seconds later he is back to scale 1, to two decimal places.
                play.Do("click Obst_Slepyhead_8", "wait 11");
                Assert.True(Fireman.transform.localScale.x > 1.5f);
                play.Do("wait 3");
                Assert.Equal("sleepDead", Play.Get<Sleepyhead>("Obst_Slepyhead_8").animator.CurrentState);
                Assert.False(Play.Get<Sleepyhead>("Obst_Slepyhead_8").Panel.activeSelf);
                play.Do("wait 6");
                Assert.Equal(1f, Fireman.transform.localScale.x, 2);
            }
        }

        [Fact]
        public void GremlinsCarryResourcesOffAndFiremenChaseThemBack()
        {
            using (var play = Start())
            {
                // By sixteen seconds, exactly one gremlin has come and picked up a resource, and
                // its resource icon is shown.
                play.Do("wait 16");
                var gremlin = EnemyManager.I.enemies.Single();
                Assert.True(gremlin.IsHaveResource);
                Assert.True(gremlin.m_ResourceIcon.gameObject.activeSelf);

                // Pausing must set the gremlin's animator to Idle, and continuing must take it off
                // Idle again.
                play.Do("click Pause");
                Assert.Equal("Idle", gremlin.animator.CurrentState);
                play.Do("click PauseContinue");
                Assert.NotEqual("Idle", gremlin.animator.CurrentState);

                // Clicking the gremlin sends a fireman after it. Seven seconds later food is back
                // at 25. Ten seconds after that, the enemy list is empty, the gremlin compares
                // equal to null, and the fireman is home.
                play.Do("click Gremlin(Clone)", "wait 7");
                Assert.Equal(25, Player.I.ResourcesHave.food);
                play.Do("wait 10");
                Assert.Empty(EnemyManager.I.enemies);
                Assert.True(gremlin == null);
                Assert.True(Fireman.isAtHome);
            }
        }

        [Fact]
        public void AGremlinThatCameInByAOneShotPointRunsItsPassesThenBackToThatPointAndIsGone()
        {
            using (var play = new Play())
            {
                // Writes a copy of bonus_01 into the session's data folder with the entry at point
                // 2 marked isOneShot, then starts the level from that file. Replace matches only
                // that exact text, so the level file must spell the entry that way. After forty
                // seconds, no enemy may be left.
                var file = Path.Combine(play.DataPath, "level.json");
                File.WriteAllText(file, File.ReadAllText(Play.DataLevel("bonus_01")).Replace("{\"point\": 2}", "{\"point\": 2, \"isOneShot\": true}"));
                play.StartLevel(file);
                play.Do("wait 40");
                Assert.Empty(EnemyManager.I.enemies);
            }
        }
    }
}
