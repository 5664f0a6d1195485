/*
 * One level, as StreamingAssets/Levels holds it in JSON.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class LevelData
	{
		public class LDPathPoint
		{
			public int id;
			public float x;
			public float y;
		}

		public class LDMapObject
		{
			public int id;
			public int type;
			public int path_point;
			public int additionalInfo_1;
			public int additionalInfo_2;
			public int level;
			/// <summary>A farm or well placed broken, to be restored.</summary>
			public bool isDestroyed;
			/// <summary>The building a building place holds (an ObjectType).</summary>
			public int objToBuild;
			/// <summary>Where it stands; the path point's place when left out.</summary>
			public float[] pos;
		}

		public class LDTask
		{
			public int type;
			public int amount;
		}

		public class LDEnemyPoint
		{
			public int point;
			public float delay;
			public bool isOneShot;
		}

		public class LDEnemyPath
		{
			public float startDelay;
			public List<LDEnemyPoint> points = new List<LDEnemyPoint>();
		}

		public int BackgroundID = 1;
		public List<LDGridCell> grid_cells = new List<LDGridCell>();
		public List<LDGridCell> grid_cellsBG = new List<LDGridCell>();
		public List<LDEnvObject> env_objects = new List<LDEnvObject>();
		public List<LDPathPoint> path_points = new List<LDPathPoint>();
		/// <summary>Pairs of path point ids.</summary>
		public List<int[]> path_joints = new List<int[]>();
		/// <summary>The building types (ObjectType) the level's buildings can be upgraded to.</summary>
		public List<int> buildings = new List<int>();
		public List<LDMapObject> map_objects = new List<LDMapObject>();
		public List<LDTask> tasks = new List<LDTask>();
		/// <summary>Seconds for three stars, two and one.</summary>
		public float[] star_times = { 60, 90, 120 };
		public ResourcesAmount resources = new ResourcesAmount();
		public List<LDEnemyPath> enemy_paths = new List<LDEnemyPath>();
		public List<BoostsManager.BoostType> boosts = new List<BoostsManager.BoostType>();
	}
}
