/*
 * A way between two path points, both ways.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class PathJoint
	{
		public PathPoint pointA;
		public PathPoint pointB;

		public PathJoint (PathPoint a, PathPoint b)
		{
			pointA = a;
			pointB = b;
		}

		public PathPoint Other (PathPoint p)
		{
			// Any point other than pointA gives back pointA, so callers must pass one of this
			// joint's own points.
			return p == pointA ? pointB : pointA;
		}

		public float Length
		{
			// Computed on each read from the points' x and y only, so z never adds length.
			get { return Vector3.Distance(new Vector3(pointA.PointPosition.x, pointA.PointPosition.y), new Vector3(pointB.PointPosition.x, pointB.PointPosition.y)); }
		}
	}
}
