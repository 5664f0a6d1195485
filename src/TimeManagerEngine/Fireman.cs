/*
 * A fireman worker runs to its target and carries out the job there. For a garden tree it first
 * fetches water: it picks a reachable water column, joins that column's queue, waits to reach the
 * front, fills a bucket, then runs on to the tree. Trolls, gnome smugglers and gremlins are
 * handled with a honk. Animation events, forwarded through FiremanAnimationEvents, call HonkStart,
 * HonkOnEnemyDone and HonkFinished, which end the job, send other firemen chasing the same enemy
 * home and release any water-column point. GetAnimationNameAndEnableObjects chooses each clip and
 * shows the matching bucket, pipe and axe props, and Update animates grow and shrink scaling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Types = TimeManagerEngine.SaveLoadContract.Types;
using System.Linq;
namespace TimeManagerEngine {
	public class Fireman : Unit {
		[HeaderAttribute("Fireman Fields")]
		public GameObject bucket;
		public GameObject bucket_idle;
		public GameObject pipe;
		public GameObject BackaAxe;
		public GameObject HandAxe;
		/// <summary>
		/// Set true once the bucket is filled at a column and cleared in OnWorkComplete; while true
		/// the water trip is skipped and the bucket props are shown.
		/// </summary>
		public bool haveWater = false;
		public WaterColumn targetWaterColumn;
		/// <summary>
		/// Holds first the reserved queue point and then the column's water point, and is released
		/// whenever the job ends or an enemy is reached.
		/// </summary>
		public WorkPoint waterColumnWorkPoint;
		
		private ActionType _actionType;
		private bool _canPlayHonkSong = false;
		/// <summary>
		/// The gremlin passed to OnGremlinReached; HonkOnEnemyDone sends it back to its spawn
		/// point.
		/// </summary>
		Gremlin currentEnemy;
		/// <summary>
		/// Flags polled every frame by Update to drive scaling toward 2.5 (growing) or back to 1
		/// (declining).
		/// </summary>
		private bool _needGrowing = false;
		private bool _needDecline = false;
		private Vector3 _growingWorkPanelPos;
		
		protected override void Start () {
			base.Start ();
			// The shared firemans list is what the enemy handlers scan to find other firemen with
			// the same target.
			ObjectsManager.I.firemans.Add (this);
			bucket.gameObject.SetActive(false);
			pipe.gameObject.SetActive(false);
			bucket_idle.gameObject.SetActive(false);
			
			animationRelatedObjects.Add(bucket);
			animationRelatedObjects.Add(bucket_idle);
			animationRelatedObjects.Add(pipe);
		}
		
		protected override void RunToWorkObject(System.Action callback) {
			print("RunToWorkObject " + this);
			isFree = false;
			
			// Makes the gremlin stop and idle before this fireman arrives.
			if(target && target is Gremlin){				
				(target as Gremlin).PrepareForFireman();
			}
			
			// Only garden trees need water, and a fireman already carrying water goes straight to
			// the target.
			var needWaterColumn = target.IsGardenTree;
			waterColumnWorkPoint = null;
			if(needWaterColumn && !haveWater){
				var columns = ObjectsManager.I.waterColumnsList.Where(a=>!a.isDestroyed).SortBy((a, b)=>a.queue.Count < b.queue.Count).ToList();
				// Keeps only the columns whose queue length equals that of the first column after
				// SortBy.
				columns = columns.Where(a=>a.queue.Count == columns[0].queue.Count).ToList();
				PathInfo minPath = null;
				targetWaterColumn = null;
				// Among those columns, picks the shortest reachable path and skips PNT_NO_WAY. For
				// example, paths of length 10 and 7 give the column at 7.
				foreach(var waterColumn in columns){
					var path = PathGraph.I.CalculatePath(ObjectPathPoint, waterColumn.ObjectPathPoint);
					if(path.length != PathPointToFind.PNT_NO_WAY) {
						if(minPath == null || path.length < minPath.length) {
							targetWaterColumn = waterColumn;
							minPath = path;
						}
					}
				}				
				if(targetWaterColumn != null){
					// Reserves a queue point and joins the queue before moving, so later firemen
					// see the longer queue.
					waterColumnWorkPoint = targetWaterColumn.GetFreeQueuePoint();
					waterColumnWorkPoint.CurrentWorker = this;
					targetWaterColumn.queue.Add(this);
					
					curPath = GetPathToPoint(targetWaterColumn.ObjectPathPoint);
					AddWorkPointToPath(curPath, waterColumnWorkPoint);
					StartRunToObject(WaterColumnReached, curPath, targetWaterColumn);
				}
				else{
					// With no reachable column the fireman goes home instead; the call is deferred
					// through Schedule.
					Schedule.Action(RunToHouse);
				}
			}
			else{ 
				curPath = GetPathToObject(target);
				base.RunToWorkObject(callback);
			}
		}
		
		protected void WaterColumnReached() {
			StartCoroutine(WaterColumn_waitQueue(WaterColumn_StartGetWater));
			print("WaterColumnReached()");
		}
		
		protected IEnumerator WaterColumn_waitQueue(System.Action callback) {
			print("WaterColumn_waitQueue");
			PlayAnimation(ActionType.Act_None, "idle");
			// Polls every 0.1 s until this fireman is first; the one ahead leaves the queue at the
			// end of WaterColumn_GetWater.
			while(targetWaterColumn.queue[0] != this) {
				yield return new WaitForSeconds(0.1f);
			}
			yield return new WaitForSeconds(0.1f);
			if(callback != null) {
				callback();
			}
		}
		protected void WaterColumn_StartGetWater() {
			print("WaterColumn_StartGetWater()");
			StartCoroutine(WaterColumn_GetWater());
		}
		
		protected IEnumerator WaterColumn_GetWater() {
			print("WaterColumn_GetWater()");
			// Swaps the reserved queue point for the column's single water point.
			waterColumnWorkPoint.CurrentWorker = null;
			waterColumnWorkPoint = targetWaterColumn.waterPoint;
			waterColumnWorkPoint.CurrentWorker = this;
			// Builds a straight two-point path with IDs -1 and -2, from the current position to
			// the water point, both at the unit's path-point depth.
			PathInfo path = new PathInfo();
			PathPoint startPoint = new PathPoint();
			startPoint.PointID = -1;
			Vector3 starPos = transform.position;
			starPos.z = ObjectPathPoint.PointPosition.z;
			startPoint.PointPosition = starPos;
			path.Add(startPoint);
			PathPoint endPoint = new PathPoint();
			endPoint.PointID = -2;
			Vector3 endPos = waterColumnWorkPoint.visualPoint.position;
			endPos.z = ObjectPathPoint.PointPosition.z;
			endPoint.PointPosition = endPos;
			path.Add(endPoint);
			yield return StartCoroutine(RunToObject(null, path, targetWaterColumn));
			PlayAnimation(ActionType.Act_None, "idle");
			targetWaterColumn.bucket.SetActive(true);
			
			AudioManager.I.PlaySound(AudioClipId.sound_well);	
			// The fill time shrinks as the boost grows: with WorkSpeedCoeff 2 the wait is 1 s.
			yield return new WaitForSeconds(2 / BoostsManager.I.WorkSpeedCoeff);

			// Does not finish filling while the game time scale is 0.
			while(AppTimer.I.gameTimeScale == 0) {
				yield return 0;
			}
			targetWaterColumn.bucket.SetActive(false);
			waterColumnWorkPoint.CurrentWorker = null;
			// Leaving the queue lets the next fireman's wait loop continue.
			targetWaterColumn.queue.Remove(this);
			haveWater = true;
			// Runs again to the target; with haveWater now true, RunToWorkObject goes directly
			// there.
			StartRunToWorkObject(target);
		}
		/// <summary>
		/// Trolls and smugglers get a honk, and gremlins are told FiremanReached, which calls back
		/// OnGremlinReached. Building-like targets get the hit clip, and anything else leaves the
		/// animation to the work object.
		/// </summary>
		protected override IEnumerator AnimateWork(float duration, System.Action callback) {
			print("AnimateWork Gnome   - " + target);
			if( target.IsTroll  || target.IsGnomeSmuggler) {
				PlayAnimation(ActionType.Act_None, "honk");
				// EmptyAnimateWork never invokes the callback, so the work ends through
				// HonkFinished.
				return EmptyAnimateWork(duration, callback);
			}
			if(target.IsGremlin || target.IsTroll  || target.IsGnomeSmuggler) {
				if(target == null) {
					OnWorkComplete();
					return null;
				}
				if(target.IsTroll  || target.IsGnomeSmuggler) {
					PlayAnimation(ActionType.Act_None, "honk");
				}
				if(target.IsGremlin) {
					(target as Gremlin).FiremanReached(this);
				}
				return EmptyAnimateWork(duration, callback);
			}
			else if (target.IsPortal || target.IsMine || target.IsFiremanHouse || target.IsBuildingPlace || target.IsWaterlily || target.IsZiggurat){
				PlayAnimation(ActionType.Act_None, "hit");
				return base.AnimateWork(duration, callback);
			}
			else {	
				objectToWorkHaveAnimation = true;
				return base.AnimateWork(duration, callback);
			}
		}
		/// <summary>
		/// Calls base.OnWorkComplete rather than this class's override, so haveWater and isFree are
		/// left as they are.
		/// </summary>
		public void OnTrollDead(Troll enemy) {
			needToReturnHomeAfterWork = true;
			ActionsQueueManager.I.RemoveAction(ActionType.Act_Obj_Demolish, enemy);
			foreach(Fireman fm in ObjectsManager.I.firemans) {
				if(fm == this) {
					continue;
				}
				if(fm.target == enemy) {
					fm.RunToHouse();
				}
			}
			if(curRunCoroutine != null){
				StopCoroutine(curRunCoroutine);
			}
			PlayAnimation(ActionType.Act_None, "honk");
			LookAt(enemy.transform.position);
			if(waterColumnWorkPoint != null && waterColumnWorkPoint.CurrentWorker == this) {
				waterColumnWorkPoint.CurrentWorker = null;
			}			
			base.OnWorkComplete();
		}
		
		/// <summary>
		/// Same steps as OnTrollDead, for a gnome smuggler.
		/// </summary>
		public void OnGnomeSmugglerDead(GnomeSmuggler enemy) {
			needToReturnHomeAfterWork = true;
			ActionsQueueManager.I.RemoveAction(ActionType.Act_Obj_Demolish, enemy);
			foreach(Fireman fm in ObjectsManager.I.firemans) {
				if(fm == this) {
					continue;
				}
				if(fm.target == enemy) {
					fm.RunToHouse();
				}
			}
			if(curRunCoroutine != null){
				StopCoroutine(curRunCoroutine);
			}
			PlayAnimation(ActionType.Act_None, "honk");
			LookAt(enemy.transform.position);
			if(waterColumnWorkPoint != null && waterColumnWorkPoint.CurrentWorker == this) {
				waterColumnWorkPoint.CurrentWorker = null;
			}			
			base.OnWorkComplete();
		}
		public IEnumerator EmptyAnimateWork(float duration, System.Action callback){
			print("EmptyAnimateWork");			
			yield break;
		}
		
		/// <summary>
		/// Animation event that raises needToStopWork.
		/// </summary>
		public void WaterHitFinished() {
			print("WaterHitFinished()");
			needToStopWork = true;
		}
		
		protected override void OnWorkComplete() {
			print("OnWorkComplete()");
			needToReturnHomeAfterWork = true;
			haveWater = false;
			isFree = true;
			base.OnWorkComplete();
		}
		
		/// <summary>
		/// Unlike the troll handler it does not complete the work; it stores the gremlin and waits
		/// for the honk events.
		/// </summary>
		public void OnGremlinReached(Gremlin enemy) {
			print("OnGremlinReached");
			ActionsQueueManager.I.RemoveAction(ActionType.Act_Obj_Demolish, enemy);
			foreach(Fireman fm in ObjectsManager.I.firemans) {
				if(fm == this) {
					continue;
				}
				if(fm.target == enemy) {
					fm.RunToHouse();
				}
			}
			if(curRunCoroutine != null){
				StopCoroutine(curRunCoroutine);
			}
			PlayAnimation(ActionType.Act_None, "honk");
			currentEnemy = enemy;
			LookAt(enemy.transform.position);
			if(waterColumnWorkPoint != null && waterColumnWorkPoint.CurrentWorker == this) {
				waterColumnWorkPoint.CurrentWorker = null;
			}
		}
		
		public void HonkOnEnemyDone() {	
			print("HonkOnEnemyDone()");
			if(target.IsTroll) {
				(target as Troll).PlayDeathAnim(this);
			}
			if(target.IsGnomeSmuggler) {
				(target as GnomeSmuggler).PlayDeathAnim(this);
			}
			// A waterlily target, or no gremlin stored, leaves nothing to send away.
			if(target.IsWaterlily || currentEnemy == null) {
				return;
			}
			currentEnemy.RunToSpawnPoint();
		}
		public void HonkStart() {
			// The horn sound plays 1 s into the honk, through WaitForHonk.
			StartCoroutine(WaitForHonk());
			if(target.IsSleepyhead) {
				Schedule.Action(()=> {
					(target as Sleepyhead).PlayDeathAnim();
				});
			}
		}
		/// <summary>
		/// Troll and smuggler kills are checked first. Gremlin, waterlily, fern, house and
		/// sleepyhead targets complete the work, and a sleepyhead also starts shrinking. Any other
		/// target is run to again while the fireman is busy, otherwise he goes home.
		/// </summary>
		public void HonkFinished() {
			print("HonkFinished(");
			if(target.IsTroll) {
				needToReturnHomeAfterWork = true;
				OnTrollDead(target as Troll);
			}
			else if(target.IsGnomeSmuggler) {
				needToReturnHomeAfterWork = true;
				OnGnomeSmugglerDead(target as GnomeSmuggler);
			}
			else if(target == currentEnemy || target.IsWaterlily || target.IsFern) {
				if(target.IsFern){
					(target as Obstacle).FernOpened();
				}
				OnWorkComplete();
			}
			else if(target.IsFiremanHouse) {
				OnWorkComplete();
			}
			else if(target.IsSleepyhead) {
				OnWorkComplete();
				_needDecline = true;
			}
			else if(!isFree) {
				RunToWorkObject(OnWorkObjectReached);
			}
			else {
				RunToHouse();
			}
		}
		
		/// <summary>
		/// Does not call the base, so no per-animation sound is played here.
		/// </summary>
		protected override void CallSoundAccordingToAnimation(string animName) {
			_canPlayHonkSong = false;
		}
		
		private IEnumerator WaitForHonk() {
			float timeToHonk = 1.0f;
			yield return new WaitForSeconds(timeToHonk);
			AudioManager.I.PlaySound(AudioClipId.sound_fireman_horn);
		}
		/// <summary>
		/// The checks run in sequence and a later match overrides an earlier one; the base class is
		/// asked only if none matched.
		/// </summary>
		protected override string GetAnimationNameAndEnableObjects(ActionType action, string animName = null) {
			string detectedAnim = null;
			_actionType = action;
			if(action == ActionType.Act_Obj_Upgrade && haveWater) {
				bucket.SetActive(true);
				detectedAnim = "honk";
			}
			
			// Because && binds tighter than ||, the waterlily test applies only to
			// Act_Obst_Remove; any upgrade or build ends up as hit.
			if(action == ActionType.Act_Obj_Upgrade || action == ActionType.Act_Obj_Build|| action == ActionType.Act_Obst_Remove && target.IsWaterlily) {
				detectedAnim = "hit";
				print("action == ActionType.Act_Obj_Upgrade");
			}
			
			if(action == ActionType.Act_Obst_Remove) {
				if(target.IsFern || target.IsTroll || target.IsGnomeSmuggler) {
					print("ActionType.Act_Obst_Remove".ToUpper());
					detectedAnim = "honk";
				}
			}
			if(action == ActionType.Act_Obst_Remove && target.IsSleepyhead) {
				detectedAnim = "idle";
				// Hides the fireman's own work panel and shows the sleepyhead's panel in its
				// place; OnPanelClick completes the work.
				currWorkPanel.gameObject.SetActive(false);
				(target as Sleepyhead).ShowPanel(this);
			}
			if(String.IsNullOrEmpty(detectedAnim)) {
				detectedAnim = base.GetAnimationNameAndEnableObjects(action, animName);
			}
			
			if(detectedAnim == "Run"){
				BackaAxe.SetActive(true);
				HandAxe.SetActive(false);
			}
			
			if(detectedAnim == "hit"){
				BackaAxe.SetActive(false);
				HandAxe.SetActive(true);
			}
			
			// With water the run clip becomes runVedro, with the bucket shown.
			if(detectedAnim == "Run" && haveWater) {
				bucket.SetActive(true);
				detectedAnim = "runVedro";
			}
			if(detectedAnim == "idle" && haveWater) {
				bucket.SetActive(false);
				bucket_idle.SetActive(true);
			}
			// A honk shows the pipe and, when carrying water, swaps the hand bucket for the idle
			// one.
			if(detectedAnim == "honk") {
				pipe.SetActive(true);
				bucket.SetActive(false);
				if(haveWater){
					bucket_idle.SetActive(true);
				}
			}
			
			return detectedAnim;
		}
		
		private IEnumerator Growing()
		{
			// The panel target sits 120 units above the panel's current position.
			_growingWorkPanelPos = new Vector3(currWorkPanel.transform.position.x, currWorkPanel.transform.position.y + 120f, currWorkPanel.transform.position.z);
			
			_needGrowing = true;
			
			yield return new WaitForSeconds(3);
			
			PlayAnimation(ActionType.Act_None, "honk");
		}
		
		private void Update()
		{
			if (_needGrowing)
			{
				// At 1 unit/s, scaling from 1 to 2.5 takes 1.5 s, while the panel moves 120 units
				// at 50/s in 2.4 s.
				transform.localScale = Vector3.MoveTowards (transform.localScale, Vector3.one * 2.5f, Time.deltaTime);
				
				currWorkPanel.transform.position = Vector3.MoveTowards (currWorkPanel.transform.position, _growingWorkPanelPos, Time.deltaTime * 50f);
				
				print(currWorkPanel.transform.position);
				
				if (transform.localScale.x >= 2.5)
				{
					_needGrowing = false;
					
					PlayAnimation(ActionType.Act_None, "honk");
				}
			}
			
			if (_needDecline)
			{
				// At 4 units/s, shrinking from 2.5 back to 1 takes about 0.375 s.
				transform.localScale = Vector3.MoveTowards (transform.localScale, Vector3.one, Time.deltaTime * 4f);
				
				if (transform.localScale.x <= 1)
				{
					_needDecline = false;
				}
			}
		}
		
		public void OnPanelClick()
		{
			OnWorkComplete();
		}
	}
}
