/*
 * A unit of a house. Sent to an object, it walks there, works for the action's time (its work
 * panel counting down) or, for work whose end comes from its animation, until the animation ends
 * it, has GameLogicManager apply the action, and walks home, where its house takes it back.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Unit : BaseMoveableObject
	{
		public BaseObject target;
		public bool isFree = true;
		public bool isAtHome { get; set; }
		public House objectHouse { get; set; }
		public ResourceType unitType { get; set; }
		public ActionType currentAction { get; set; }
		public WorkPanel currWorkPanel;
		public bool needToReturnHomeAfterWork = true;
		public bool needToStopWork;
		public bool objectToWorkHaveAnimation;

		protected WorkPoint targetWorkPoint;

		public event Action unitReturnedHome_event;

		public bool IsFree { get { return isFree; } }

		/// <summary>What the unit is doing, for the player to read.</summary>
		public string State
		{
			get
			{
				if (isAtHome) return "at home";
				if (target == null) return isFree ? "idle" : "going home";
				return currentAction + " " + target.name + (curRunCoroutine != null ? " (walking)" : " (working)");
			}
		}

		public void StartRunToWorkObject (BaseObject obj)
		{
			bool sameTarget = target == obj && !isFree;
			target = obj;
			isFree = false;
			needToStopWork = false;
			objectToWorkHaveAnimation = false;
			needToReturnHomeAfterWork = true;
			var building = obj as BaseBuilding;
			if (building != null && !sameTarget)
			{
				building.unitsComing++;
			}
			RunToWorkObject(OnWorkObjectReached);
		}

		protected virtual void RunToWorkObject (Action callback)
		{
			curPath = GetPathToObject(target);
			StartRunToObject(callback, curPath, target as BaseMapObject);
		}

		public PathInfo GetPathToObject (BaseObject obj)
		{
			var path = GetPathToPoint(obj.ObjectPathPoint);
			ReleaseWorkPoint();
			var building = obj as BaseBuilding;
			if (path.length != PathPointToFind.PNT_NO_WAY && building != null)
			{
				targetWorkPoint = building.workPoints.FirstOrDefault(a => a.CurrentWorker == null && a.visualPoint != null);
				if (targetWorkPoint != null)
				{
					targetWorkPoint.CurrentWorker = this;
					AddWorkPointToPath(path, targetWorkPoint);
				}
			}
			return path;
		}

		public void AddWorkPointToPath (PathInfo path, WorkPoint point)
		{
			var workPos = point.visualPoint.position;
			var last = path.points.Count > 0 ? path.points[path.points.Count - 1].PointPosition : workPos;
			path.Add(new PathPoint { PointID = -2, PointPosition = new Vector3(workPos.x, workPos.y, last.z) });
		}

		void ReleaseWorkPoint ()
		{
			if (targetWorkPoint != null && targetWorkPoint.CurrentWorker == this)
			{
				targetWorkPoint.CurrentWorker = null;
			}
			targetWorkPoint = null;
		}

		public void OnWorkObjectReached ()
		{
			var building = target as BaseBuilding;
			if (building != null)
			{
				building.unitsComing--;
				building.unitsWorking++;
			}
			float duration = GameLogicManager.I.GetActionDuration(currentAction, target);
			if (currWorkPanel != null)
			{
				currWorkPanel.gameObject.SetActive(true);
				currWorkPanel.UpdateTimer(TimeSpan.FromSeconds(Math.Max(0, duration - 1)));
			}
			var work = AnimateWork(duration, OnWorkComplete);
			if (work != null)
			{
				StartCoroutine(work);
			}
		}

		protected virtual IEnumerator AnimateWork (float duration, Action callback)
		{
			PlayAnimation(currentAction, null);
			if (currWorkPanel != null && !currWorkPanel.gameObject.activeSelf)
			{
				// The animation hid the work panel: a panel of the object, or the animation, ends this work, not the time.
				yield break;
			}
			// Work whose end comes from the animation lasts until the animation ends it (needToStopWork) or ends the work itself.
			var working = target;
			float left = duration;
			while (target == working && (objectToWorkHaveAnimation ? !needToStopWork : left > 0))
			{
				yield return null;
				left -= AppTimer.I.gameDTime * (BoostsManager.I != null ? BoostsManager.I.WorkSpeedCoeff : 1f);
				if (currWorkPanel != null)
				{
					currWorkPanel.UpdateTimer(TimeSpan.FromSeconds(Math.Max(0, left - 1)));
				}
			}
			needToStopWork = false;
			if (target == working && callback != null)
			{
				callback();
			}
		}

		protected virtual void OnWorkComplete ()
		{
			if (currWorkPanel != null)
			{
				currWorkPanel.gameObject.SetActive(false);
			}
			var building = target as BaseBuilding;
			if (building != null)
			{
				building.unitsWorking = Math.Max(0, building.unitsWorking - 1);
			}
			ReleaseWorkPoint();
			if (target != null)
			{
				GameLogicManager.I.CompleteAction(currentAction, target, this);
			}
			if (needToReturnHomeAfterWork)
			{
				RunToHouse();
			}
		}

		public void RunToHouse ()
		{
			target = null;
			ReleaseWorkPoint();
			StartRunToObject(ArrivedHome, GetPathToPoint(objectHouse.ObjectPathPoint), objectHouse);
		}

		void ArrivedHome ()
		{
			isFree = true;
			objectHouse.HandleWorkerReturnedHome(this);
			if (unitReturnedHome_event != null)
			{
				unitReturnedHome_event();
			}
			gameObject.SetActive(false);
		}
	}
}
