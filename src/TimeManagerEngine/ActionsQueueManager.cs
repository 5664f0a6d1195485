/*
 * The actions the player ordered, in order. Each frame the first action whose kind of unit has a
 * free unit in a house that can walk there is handed to that house.
 */
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
	public class ActionsQueueManager : wqLocalSingletonBehaviour<ActionsQueueManager>
	{
		public class QueuedAction
		{
			public ActionType action;
			public BaseMapObject obj;
			public ResourceType unit;
		}

		readonly List<QueuedAction> queue = new List<QueuedAction>();
		readonly List<Unit> working = new List<Unit>();

		public IList<QueuedAction> Queue { get { return queue; } }

		public void AddAction (ActionType action, BaseMapObject obj, ResourceType unit)
		{
			queue.Add(new QueuedAction { action = action, obj = obj, unit = unit });
		}

		public void RemoveAction (ActionType action, BaseMapObject obj)
		{
			queue.RemoveAll(a => a.action == action && a.obj == obj);
		}

		/// <summary>Whether the object waits in the queue or a unit is on its way to it or working on it.</summary>
		public bool IsBusy (BaseMapObject obj)
		{
			working.RemoveAll(u => u == null || u.target == null || u.IsFree);
			return queue.Any(a => a.obj == obj) || working.Any(u => u.target == obj);
		}

		void Update ()
		{
			if (AppTimer.I == null || AppTimer.I.gameTimeScale == 0f)
			{
				return;
			}
			queue.RemoveAll(a => a.obj == null || a.obj.IsDeInited);
			foreach (var item in queue.ToList())
			{
				var house = ObjectsManager.I.Houses.FirstOrDefault(h => h.workerType == item.unit && h.haveFreeWorkers
					&& PathGraph.I.CalculatePath(h.ObjectPathPoint, item.obj.ObjectPathPoint).length != PathPointToFind.PNT_NO_WAY);
				if (house != null)
				{
					queue.Remove(item);
					working.Add(house.SendWorker(item.obj, item.action));
				}
			}
		}
	}
}
