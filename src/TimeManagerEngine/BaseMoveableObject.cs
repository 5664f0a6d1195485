/*
 * A map object that walks the path graph: StartRunToObject walks a path on the units' layer at its
 * speed in game time, waiting while isRunPaused, steps through paired portals, tells
 * OnPathPointChanged at each path point passed, and calls back when it arrives. PlayAnimation plays
 * a state on its animator, whose "Work" parameter tells whether the state is played for an action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseMoveableObject : BaseMapObject
	{
		public Animator animator;
		public Transform modelTransfrom;
		public float speed = 200f;
		public bool isRunPaused;
		public PathInfo curPath;
		public List<GameObject> animationRelatedObjects = new List<GameObject>();
		/// <summary>
		/// Holds the walk in progress. StartRunToObject stops it before starting another, so only
		/// one walk runs at a time.
		/// </summary>
		protected Coroutine curRunCoroutine;

		protected virtual void Start () { }

		protected virtual void OnPathPointChanged () { }

		public void PlayAnimation (ActionType action, string animName)
		{
			var name = GetAnimationNameAndEnableObjects(action, animName);
			if (animator != null && !string.IsNullOrEmpty(name))
			{
				// Work is true for every action except Act_None. Run and idle plays pass Act_None,
				// so they set it false.
				animator.SetBool("Work", action != ActionType.Act_None);
				animator.Play(name);
			}
			// The sound hook runs even when there is no animator or the name is empty.
			CallSoundAccordingToAnimation(name);
		}

		protected virtual string GetAnimationNameAndEnableObjects (ActionType action, string animName = null)
		{
			// Every related object is hidden first, so overrides only need to enable the ones
			// their animation uses.
			foreach (var obj in animationRelatedObjects)
			{
				if (obj != null)
				{
					obj.SetActive(false);
				}
			}
			if (!string.IsNullOrEmpty(animName))
			{
				return animName;
			}
			// With no name given, Act_None plays "idle" and any other action plays "hit".
			return action == ActionType.Act_None ? "idle" : "hit";
		}

		protected virtual void CallSoundAccordingToAnimation (string animName) { }

		public void SetPosition (Vector3 pos)
		{
			transform.position = pos;
		}

		public void LookAt (Vector3 worldPos)
		{
			var model = modelTransfrom != null ? modelTransfrom : transform;
			var scale = model.localScale;
			// When the x values match, the facing stays as it was, so a straight vertical walk
			// keeps the last flip.
			if (!Mathf.Approximately(worldPos.x, transform.position.x))
			{
				// Only the sign of scale.x changes: negative faces left, positive faces right. For
				// example, -2 with a target to the right becomes 2.
				scale.x = Mathf.Abs(scale.x) * (worldPos.x < transform.position.x ? -1 : 1);
				model.localScale = scale;
			}
		}

		public PathInfo GetPathToPoint (PathPoint point)
		{
			return PathGraph.I.CalculatePath(ObjectPathPoint, point);
		}

		public void StartRunToObject (System.Action onArrived, PathInfo path, BaseMapObject target = null)
		{
			if (curRunCoroutine != null)
			{
				StopCoroutine(curRunCoroutine);
			}
			curRunCoroutine = StartCoroutine(RunToObject(onArrived, path, target));
		}

		public IEnumerator RunToObject (System.Action onArrived, PathInfo path, BaseMapObject target)
		{
			PathPoint last = null;
			foreach (var point in path.points)
			{
				// A step to the exit paired with the previous point goes through a portal, and the
				// Portal among that point's objects handles it. Points with a negative PointID
				// neither trigger portals nor become ObjectPathPoint.
				if (last != null && point.PointID >= 0 && PathGraph.I != null && PathGraph.I.PortalExit(last) == point)
				{
					var exitPortal = (Portal)point.PointObjects.Find(a => a is Portal);
					exitPortal.HandleMoveableObjectEnteredOtherPortal(this);
				}
				var goal = point.PointPosition + WorkersLayer;
				// z stays the object's own, so the distance and the move use x and y only.
				goal.z = transform.position.z;
				// Within 0.5 units counts as arrived, so the unit neither turns nor plays Run.
				if (Vector3.Distance(transform.position, goal) > 0.5f)
				{
					LookAt(goal);
					PlayAnimation(ActionType.Act_None, "Run");
				}
				while (Vector3.Distance(transform.position, goal) > 0.5f)
				{
					if (!isRunPaused)
					{
						// The step is speed times game time, so a scale of 0 stalls the walk too.
						// For example, speed 200 and gameDTime 0.02 move 4 units per frame.
						transform.position = Vector3.MoveTowards(transform.position, goal, speed * AppTimer.I.gameDTime);
					}
					yield return null;
				}
				if (point.PointID >= 0)
				{
					ObjectPathPoint = point;
					OnPathPointChanged();
				}
				last = point;
			}
			// This is cleared before onArrived, so a callback that starts another walk does not
			// stop this finishing coroutine.
			curRunCoroutine = null;
			PlayAnimation(ActionType.Act_None, "idle");
			if (onArrived != null)
			{
				onArrived();
			}
		}
	}
}
