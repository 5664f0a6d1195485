/*
 * Starts the game as the start program does, on a fresh engine and a temporary save folder, and
 * runs its commands.
 */
using System;
using System.IO;
using GameStart;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    public sealed class Play : IDisposable
    {
        public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter output = new StringWriter();
        readonly Commands commands;

        public Play(string scene = "MainMenu")
        {
            Directory.CreateDirectory(DataPath);
            commands = new Commands(output);
            Restart(scene);
        }

        /// <summary>A new process on the same save folder.</summary>
        public void Restart(string scene = "MainMenu")
        {
            Engine.Reset();
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
            Debug.Output = TextWriter.Null;
            TimeManagerEngine.LevelDataManager.LevelFile = null;
            TimeManagerEngine.AudioManager.PrevScene = TimeManagerEngine.AudioManager.CurrentScene = default;
            Scenes.Register();
            Engine.LoadScene("MainMenu");
            Engine.Run(1f);
            if (scene != "MainMenu") Do("load " + scene);
        }

        /// <summary>Runs command lines and returns what they printed.</summary>
        public string Do(params string[] lines)
        {
            output.GetStringBuilder().Clear();
            foreach (var line in lines) commands.Execute(line);
            Assert.Empty(Engine.Errors);
            Assert.DoesNotContain("error:", output.ToString());
            Assert.DoesNotContain("can't be clicked", output.ToString());
            return output.ToString();
        }

        /// <summary>Clicks an object that the engine must not let the click reach, and returns why.</summary>
        public string Refused(string name)
        {
            output.GetStringBuilder().Clear();
            commands.Execute("click " + name);
            Assert.Contains(name + " can't be clicked now", output.ToString());
            return output.ToString();
        }

        public string Show() { return Do("show"); }

        /// <summary>A shipped level file, e.g. level_04 or bonus_01.</summary>
        public static string DataLevel(string name)
        {
            return Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "Levels", name + ".json");
        }

        /// <summary>A new game that has started playing one of the shipped level files.</summary>
        public static Play InLevel(string name)
        {
            var play = new Play();
            play.StartLevel(DataLevel(name));
            return play;
        }

        /// <summary>A new game that has started playing a level written for the test: its map objects on points 1 to 7 around point 2.</summary>
        public static Play InLevelWith(string objects, string boosts = "")
        {
            var play = new Play();
            var file = Path.Combine(play.DataPath, "level.json");
            File.WriteAllText(file, $$"""
                { "BackgroundID": 1, "path_points": [ { "id": 1, "x": -300, "y": 0 }, { "id": 2, "x": 0, "y": 0 }, { "id": 3, "x": 300, "y": 0 },
                  { "id": 4, "x": 600, "y": 0 }, { "id": 5, "x": 0, "y": -200 }, { "id": 6, "x": 0, "y": 200 }, { "id": 7, "x": 300, "y": 200 } ],
                  "path_joints": [ [1, 2], [2, 3], [3, 4], [2, 5], [2, 6], [2, 7] ], "map_objects": [ {{objects}} ],
                  "tasks": [ { "type": 1, "amount": 100 } ], "star_times": [120, 180, 240],
                  "resources": { "food": 50, "wood": 50, "stone": 50, "gem": 50 }, "boosts": [ {{boosts}} ] }
                """);
            play.StartLevel(file);
            return play;
        }

        /// <summary>Makes a profile if there is none and starts level 1 (or the given level file) up to the running game time.</summary>
        public void StartLevel(string levelFile = null)
        {
            if (TimeManagerEngine.Player.I.SelectedId == "") Do("call NameInput set_Text Bob", "click NewPlayerOk");
            TimeManagerEngine.LevelDataManager.LevelFile = levelFile;
            Do("load Game_temp");
            if (TimeManagerEngine.Player.I.CurrentLevel == 1)
                Do("click CharOk", "click CharOk", "click CharOk");
            Do("click StartOk", "wait 1", "click StartMessageOk");
        }

        /// <summary>Plays level 1 to its finish: food twice, the stone, the mill.</summary>
        public void PlayLevel1()
        {
            Do("wait 13", "click Res_Food(Clone)", "wait 8", "click Obst_Stone01_3", "wait 12", "click Obj_BuildingPlace_4", "wait 15",
               "click Res_Food(Clone)", "wait 10", "click Res_Food(Clone)", "wait 20");
        }

        public static GameObject Find(string name) { return Commands.Find(name); }

        public static T Get<T>(string name) where T : Component { return Commands.Find(name).GetComponent<T>(); }

        public void Dispose()
        {
            Engine.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
