/*
 * Checks game rules inside a loaded Game_temp scene: shortest paths and obstacle blocking on
 * PathGraph, portal links on a shipped level, costs and rewards from the config, and task
 * completion. Point and Join build small hand-made graphs. Other tests use the scene's own objects
 * and Player.I state.
 */
using System.Collections.Generic;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class RulesTests
    {
        /// <summary>
        /// Every point is created at z = 0, so path lengths depend only on x and y.
        /// </summary>
        static PathPoint Point(int id, float x, float y) { return new PathPoint { PointID = id, PointPosition = new Vector3(x, y, 0) }; }

        /// <summary>
        /// The same joint is added to both ends, so the link can be walked in either direction.
        /// </summary>
        static void Join(PathPoint a, PathPoint b) { var j = new PathJoint(a, b); a.AddJoint(j); b.AddJoint(j); }

        [Fact]
        public void PathsAreShortestAndObstaclesBlockAllButTheirOwnPoint()
        {
            using (var play = new Play())
            {
                play.Do("call NameInput set_Text Bob", "click NewPlayerOk", "load Game_temp");
                var graph = PathGraph.I;
                // Route a-b-d measures 100 + 100 = 200. Route a-c-d measures about 316.2 + 316.2 =
                // 632.5, so the path 1, 2, 4 with length 200 is expected.
                PathPoint a = Point(1, 0, 0), b = Point(2, 100, 0), c = Point(3, 100, 300), d = Point(4, 200, 0);
                Join(a, b); Join(b, d); Join(a, c); Join(c, d);
                graph.Build(new List<PathPoint> { a, b, c, d });
                var path = graph.CalculatePath(a, d);
                Assert.Equal(new[] { 1, 2, 4 }, path.points.Select(p => p.PointID));
                Assert.Equal(200f, path.length, 1);

                // An obstacle on b forces the route through c, yet b can still be reached as a
                // target. Blocking both b and c leaves no way.
                var stone = Object.FindObjectsOfType<Obstacle>().First(o => o.IsObstacle);
                b.PointObjects.Add(stone);
                Assert.Equal(new[] { 1, 3, 4 }, graph.CalculatePath(a, d).points.Select(p => p.PointID));
                Assert.Equal(new[] { 1, 2 }, graph.CalculatePath(a, b).points.Select(p => p.PointID));
                c.PointObjects.Add(stone);
                Assert.Equal(PathPointToFind.PNT_NO_WAY, graph.CalculatePath(a, d).length);
                // A point that was never added to the graph also gives PNT_NO_WAY instead of an
                // error.
                Assert.Equal(PathPointToFind.PNT_NO_WAY, graph.CalculatePath(a, Point(9, 0, 0)).length);
            }
        }

        [Fact]
        public void OnlyActivatedPairedPortalsJoinTheirPoints()
        {
            using (var play = new Play())
            {
                // On level_04 the path from point 1 to point 8 runs through 2, 6 and 7.
                // Deactivating every Portal removes all routes, so that path depends on a portal
                // link.
                play.StartLevel(Play.DataLevel("level_04"));
                var graph = PathGraph.I;
                var path = graph.CalculatePath(graph.GetPoint(1), graph.GetPoint(8));
                Assert.Equal(new[] { 1, 2, 6, 7, 8 }, path.points.Select(p => p.PointID));
                foreach (var portal in Object.FindObjectsOfType<Portal>()) portal.isActivated = false;
                Assert.Equal(PathPointToFind.PNT_NO_WAY, graph.CalculatePath(graph.GetPoint(1), graph.GetPoint(8)).length);
            }
        }

        [Fact]
        public void CostsRewardsAndUnitsFollowTheConfig()
        {
            using (var play = new Play())
            {
                // Level 1 is used, and its building place costs 10 wood, 5 stone and 1 worker.
                // Removing the first obstacle rewards 5 stone, which doubles to 10 with
                // RewardMultiplier 2.
                play.StartLevel();
                var logic = GameLogicManager.I;
                var place = Object.FindObjectOfType<BuildingArea>();
                Assert.Equal(ActionType.Act_Obj_Build, logic.GetAvailableAction(place));
                var cost = logic.GetResourcesAmountForAction(ActionType.Act_Obj_Build, place);
                Assert.Equal(new[] { 0, 10, 5, 0, 1 }, new[] { cost.food, cost.wood, cost.stone, cost.gem, cost.worker });

                var stone = Object.FindObjectsOfType<Obstacle>().First();
                Assert.Equal(ActionType.Act_Obst_Remove, logic.GetAvailableAction(stone));
                Assert.Equal(5, logic.GetReward(ActionType.Act_Obst_Remove, stone).stone);
                stone.RewardMultiplier = 2;
                Assert.Equal(10, logic.GetReward(ActionType.Act_Obst_Remove, stone).stone);
                Assert.True(logic.CheckIfActionCanBeDone(ActionType.Act_Obst_Remove, stone));

                // Every ObjectType is checked: producing types need a production time above zero,
                // and removable types need at least one unit of some kind.
                foreach (ObjectType type in System.Enum.GetValues(typeof(ObjectType)))
                {
                    if (GameConsts.IsProductionBuilding(type) || GameConsts.IsFarm(type)) Assert.True(ObjectsDataManager.I.GetProductionTime(type) > 0, type + " produces");
                    if (GameConsts.IsObstacle(type) || GameConsts.IsResource(type) || GameConsts.IsItem(type))
                    {
                        var remove = ObjectsDataManager.I.GetObstRemoveCost(type);
                        Assert.True(remove.worker + remove.fireman + remove.wizard + remove.humorist > 0, type + " takes a unit");
                    }
                }
            }
        }

        [Fact]
        public void ExtraTasksDoNotHoldTheFinishAndItIsRaisedOnce()
        {
            using (var play = new Play())
            {
                play.Do("call NameInput set_Text Bob", "click NewPlayerOk", "load Game_temp");
                var tasks = TaskManager.I;
                // There are two tasks: remove two stones and take one magic berry.
                tasks.LoadTasks(new List<LevelData.LDTask>
                {
                    new LevelData.LDTask { type = (int)TaskType.remove_stone, amount = 2 },
                    new LevelData.LDTask { type = (int)TaskType.take_magic_berry, amount = 1 },
                }, 10, 20, 30);
                int finished = 0;
                tasks.event_tasksCompleted += () => finished++;
                // One stone is not enough. The second raises the finish once even though the berry
                // task is untouched, and a third stone does not raise it again.
                tasks.AddProgress(TaskType.remove_stone, 1);
                Assert.Equal(0, finished);
                tasks.AddProgress(TaskType.remove_stone, 1);
                tasks.AddProgress(TaskType.remove_stone, 1);
                Assert.Equal(1, finished);
                // TaskFor maps an action and object type to a task. Upgrading to House02 and
                // removing Wood02 each map to a task, and taking food maps to NONE.
                Assert.Equal(TaskType.build_worker_house02, TaskManager.TaskFor(ActionType.Act_Obj_Upgrade, ObjectType.Obj_House02));
                Assert.Equal(TaskType.remove_wood, TaskManager.TaskFor(ActionType.Act_Obst_Remove, ObjectType.Obst_Wood02));
                Assert.Equal(TaskType.NONE, TaskManager.TaskFor(ActionType.Act_Res_Take, ObjectType.Res_Food));
            }
        }
    }
}
