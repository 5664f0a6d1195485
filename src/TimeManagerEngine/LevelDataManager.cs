/*
 * Reads the level Player holds from StreamingAssets/Levels (level_01.json, bonus_01.json for bonus
 * levels, or LevelFile when set) and builds it: grid, environment, background, path graph, map
 * objects with their units, tasks and star times, starting resources, enemies and boosts. The game
 * time stays stopped until the player starts the level.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace TimeManagerEngine
{
	public class LevelDataManager : wqLocalSingletonBehaviour<LevelDataManager>
	{
		/// <summary>A level file to play instead of the selected level's.</summary>
		public static string LevelFile;

		LevelData data;

		static string PathFor (bool bonus, int level)
		{
			var name = (bonus ? "bonus_" : "level_") + level.ToString("00") + ".json";
			return Path.Combine(Path.Combine(Application.streamingAssetsPath, "Levels"), name);
		}

		static LevelData Read (string path)
		{
			return JsonConvert.DeserializeObject<LevelData>(File.ReadAllText(path));
		}

		public override void DoAwake ()
		{
			bool bonus = Player.I.SelectedLevelsMode == LevelsModeEnum.bonusLevels;
			var path = LevelFile ?? PathFor(bonus, bonus ? Player.I.CurrentLevelBonus : Player.I.CurrentLevel);
			data = File.Exists(path) ? Read(path) : new LevelData();
			AppTimer.I.gameTimeScale = 0f;
			Build();
		}

		public LevelData GetLevelData ()
		{
			return data;
		}

		void Build ()
		{
			if (HexGrid.I != null)
			{
				HexGrid.I.LoadData(data.grid_cells, data.grid_cellsBG);
			}
			var env = FindObjectOfType<EnvironmentManager>();
			if (env != null)
			{
				env.LoadData(data.env_objects);
			}
			if (Background.Instance != null)
			{
				Background.Instance.SetBackground(data.BackgroundID);
			}
			var points = data.path_points.Select(p => new PathPoint { PointID = p.id, PointPosition = new Vector3(p.x, p.y, 0) }).ToList();
			foreach (var joint in data.path_joints)
			{
				var a = points.FirstOrDefault(p => p.PointID == joint[0]);
				var b = points.FirstOrDefault(p => p.PointID == joint[1]);
				if (a != null && b != null)
				{
					var j = new PathJoint(a, b);
					a.AddJoint(j);
					b.AddJoint(j);
				}
			}
			PathGraph.I.Build(points);
			Player.I.SetResources(data.resources);
			foreach (var obj in data.map_objects)
			{
				ObjectsManager.I.CreateObject(obj, PathGraph.I.GetPoint(obj.path_point));
			}
			TaskManager.I.LoadTasks(data.tasks, data.star_times[0], data.star_times[1], data.star_times[2]);
			if (EnemyManager.I != null)
			{
				EnemyManager.I.LoadPaths(data.enemy_paths);
			}
			if (BoostsManager.I != null)
			{
				BoostsManager.I.LoadBoosts(data.boosts);
			}
			if (AudioManager.I != null)
			{
				AudioManager.I.PlayGameMusic(0);
			}
		}

		/// <summary>Whether a building of that type stands, or can be built, on this level.</summary>
		public bool IsBuildingPresent (ObjectType type)
		{
			return data.buildings.Contains((int)type) || data.map_objects.Any(o => o.type == (int)type || o.objToBuild == (int)type);
		}

		/// <summary>Selects the level after this one; a level file given to play is done with.</summary>
		public void NextLevel ()
		{
			LevelFile = null;
			if (Player.I.SelectedLevelsMode == LevelsModeEnum.bonusLevels)
			{
				Player.I.CurrentLevelBonus = Mathf.Min(Player.I.CurrentLevelBonus + 1, Player.I.MaxAvailableLevelBonus);
			}
			else
			{
				Player.I.CurrentLevel = Mathf.Min(Player.I.CurrentLevel + 1, Mathf.Min(Player.I.MaxAvailableLevel, Player.LevelsCount));
			}
		}

		/// <summary>Stops the level's time while the same level is loaded again.</summary>
		public void RestartLevel ()
		{
			AppTimer.I.gameTimeScale = 0f;
		}
	}
}
