/*
 * Sends a gremlin along each of the level's enemy paths after its delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EnemyManager : wqLocalSingletonBehaviour<EnemyManager>
	{
		[System.Serializable]
		public class EnemyPathPoint
		{
			public PathPoint point;
			public float delay;
			public bool isOneShot;
		}

		[System.Serializable]
		public class EnemyPath
		{
			public List<EnemyPathPoint> points = new List<EnemyPathPoint>();
		}

		[System.Serializable]
		public class EnemyInfo
		{
			public EnemyPath path = new EnemyPath();
		}

		public GameObject prefab_gremlin;
		public List<Gremlin> enemies = new List<Gremlin>();

		/// <summary>
		/// Each level path becomes an EnemyInfo whose points are looked up in PathGraph. A path
		/// without points sends no gremlin.
		/// </summary>
		public void LoadPaths (List<LevelData.LDEnemyPath> paths)
		{
			foreach (var ldPath in paths)
			{
				var info = new EnemyInfo();
				foreach (var p in ldPath.points)
				{
					info.path.points.Add(new EnemyPathPoint { point = PathGraph.I.GetPoint(p.point), delay = p.delay, isOneShot = p.isOneShot });
				}
				if (info.path.points.Count > 0)
				{
					StartCoroutine(Send(info, ldPath.startDelay));
				}
			}
		}

		/// <summary>
		/// Waits its delay in game time, so a paused level delays the gremlin too.
		/// </summary>
		IEnumerator Send (EnemyInfo info, float delay)
		{
			float passed = 0;
			while (passed < delay)
			{
				passed += AppTimer.I.gameDTime;
				yield return null;
			}
			var go = Instantiate(prefab_gremlin);
			go.transform.parent = transform;
			var gremlin = go.GetComponent<Gremlin>();
			gremlin.info = info;
			// Placed on the path's first point before Init, so listeners of the created event
			// already see where it stands.
			gremlin.ObjectPathPoint = info.path.points[0].point;
			gremlin.Init(ObjectType.kObject_Enemy_Gremlin);
			enemies.Add(gremlin);
		}

		/// <param name="wasWaitingForFireman">Unread: a fireman whose gremlin is gone goes home by himself.</param>
		public void HandleEnemyDestroyed (Gremlin enemy, bool wasWaitingForFireman)
		{
			// Only drops the gremlin from the list; the flag changes nothing here.
			enemies.Remove(enemy);
		}
	}
}
