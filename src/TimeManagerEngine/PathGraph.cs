/*
 * The level's path points and joints. CalculatePath finds the shortest walk; points holding an
 * obstacle block it unless they are where the walk starts or ends, and two activated portals that
 * pair (same additional infos) join their points at no length.
 */
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
	public class PathGraph : wqLocalSingletonBehaviour<PathGraph>
	{
		public List<PathPoint> points = new List<PathPoint>();

		public void Build (List<PathPoint> levelPoints)
		{
			points = levelPoints;
		}

		public PathPoint GetPoint (int id)
		{
			return points.FirstOrDefault(a => a.PointID == id);
		}

		/// <summary>The point an activated portal on this point leads to, if any.</summary>
		public PathPoint PortalExit (PathPoint p)
		{
			var portal = p.PointObjects.OfType<Portal>().FirstOrDefault(a => a.isActivated);
			if (portal == null)
			{
				return null;
			}
			return points.FirstOrDefault(q => q != p && q.PointObjects.OfType<Portal>().Any(a => a != portal && a.isActivated
				&& a.additionalInfo_1 == portal.additionalInfo_1 && a.additionalInfo_2 == portal.additionalInfo_2));
		}

		public PathInfo CalculatePath (PathPoint from, PathPoint to)
		{
			var dist = new Dictionary<PathPoint, float>();
			var prev = new Dictionary<PathPoint, PathPoint>();
			var open = new List<PathPoint>();
			if (from != null && to != null)
			{
				dist[from] = 0;
				open.Add(from);
			}
			while (open.Count > 0)
			{
				var p = open.OrderBy(a => dist[a]).First();
				open.Remove(p);
				if (p == to)
				{
					break;
				}
				if (p != from && p.IsObstaclePoint)
				{
					continue;
				}
				var steps = p.Joints.Select(j => new KeyValuePair<PathPoint, float>(j.Other(p), j.Length)).ToList();
				var exit = PortalExit(p);
				if (exit != null)
				{
					steps.Add(new KeyValuePair<PathPoint, float>(exit, 0));
				}
				foreach (var step in steps)
				{
					float d = dist[p] + step.Value;
					float known;
					if (!dist.TryGetValue(step.Key, out known) || d < known)
					{
						dist[step.Key] = d;
						prev[step.Key] = p;
						if (!open.Contains(step.Key))
						{
							open.Add(step.Key);
						}
					}
				}
			}
			var path = new PathInfo();
			if (to == null || !dist.ContainsKey(to))
			{
				path.length = PathPointToFind.PNT_NO_WAY;
				return path;
			}
			var chain = new List<PathPoint>();
			for (var p = to; p != null; p = prev.ContainsKey(p) ? prev[p] : null)
			{
				chain.Insert(0, p);
			}
			path.points = chain;
			path.length = dist[to];
			return path;
		}
	}
}
