/*
 * A walk over path points, in order, and its length (PathPointToFind.PNT_NO_WAY when there is
 * none).
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class PathInfo
	{
		public List<PathPoint> points = new List<PathPoint>();
		public float length;

		public void Add (PathPoint p)
		{
			if (points.Count > 0)
			{
				var last = points[points.Count - 1].PointPosition;
				length += Vector3.Distance(new Vector3(p.PointPosition.x, p.PointPosition.y), new Vector3(last.x, last.y));
			}
			points.Add(p);
		}
	}
}
