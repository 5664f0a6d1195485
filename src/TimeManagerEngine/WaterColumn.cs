/*
 * A well: firemen queue at its queue points and draw water, one at a time, at its water point.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class WaterColumn : BaseBuilding
	{
		public bool isDestroyed;
		public List<Unit> queue = new List<Unit>();
		public WorkPoint waterPoint;
		public GameObject bucket;

		public override void Init (ObjectType objType)
		{
			base.Init(objType);
			if (ObjectsManager.I != null && !ObjectsManager.I.waterColumnsList.Contains(this))
			{
				ObjectsManager.I.waterColumnsList.Add(this);
			}
		}

		public WorkPoint GetFreeQueuePoint ()
		{
			var point = workPoints.FirstOrDefault(a => a.CurrentWorker == null);
			if (point == null)
			{
				point = new WorkPoint { visualPoint = transform };
				workPoints.Add(point);
			}
			return point;
		}

		public void Restore ()
		{
			isDestroyed = false;
		}
	}
}
