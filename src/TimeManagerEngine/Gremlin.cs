/*
 * A gremlin walks its EnemyInfo path point by point, reversing at the ends, and after its allowed
 * passes runs back to spawn and deinitializes. It can take a resource: TakeResource pauses it, and
 * the PickUpResource animation event attaches the resource. When a fireman catches it, it stops,
 * lets the fireman honk, drops the resource as a player reward and runs home. While the game time
 * scale is 0 it holds an idle animation and resumes afterwards.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine {
	public class Gremlin : BaseMoveableObject {
		private const string kRunAnimationName = "Run";
		private const string kIdleAnimationName = "Idle";
		private const string kPickUpAnimationName = "PickUp";
		private const string kReturnToSpawnAnimationName = "ReturnToSpawn";
		
		/// <summary>
		/// Allowed reversals: the first end reached sets the count to 1 and reverses, the second
		/// sets 2 &gt; 1 and sends it to spawn.
		/// </summary>
		private const int kPassCount = 1;
		
		public EnemyManager.EnemyInfo info;
		public GremlinCollider aCollider;
		public int curPathPointInd = 0;
		private List<EnemyManager.EnemyPathPoint> pathPoints;
		
		private int pathDeltaInd = 1; // -1 - обратный ход
	
		public tk2dBaseSprite m_ResourceIcon;
		
		private int m_CurrentPassCount = 0;	
		
		private AudioSource m_GremlinAudio;
		
		protected override void Start() {
			m_GremlinAudio = GetComponent<AudioSource>();
			HandleOnSoundsVolumeChanged();
			
			// прячем ресурс, который бежит в данный момент
			m_ResourceIcon.gameObject.SetActive(false);
		
			base.Start();
			// A copy, because one-shot points are removed from it while info.path stays intact for
			// RunToSpawnPoint.
			pathPoints = new List<EnemyManager.EnemyPathPoint>(info.path.points);
			curPathPointInd = 0;
			Vector3 pos = pathPoints[0].point.PointPosition;
			pos.z = BaseMoveableObject.WorkersLayer.z;
			SetPosition(pos);
			StartRunToNextPoint();
			AppTimer.I.event_GameTimeScaleChanged += HandleGameTimeScaleChanged;
			// Parents the fake work point to the model, 80 units forward on z, so the fireman's
			// work point follows the gremlin.
			fakeWorkPoint.visualPoint.parent = modelTransfrom;
			fakeWorkPoint.visualPoint.localPosition = new Vector3(0f, 0f, 80f);
		}
		
		private void OnEnable() {
			uiItem.OnClick += HandleOnClick;
			
			Player.I.event_sound_volume_changed += HandleOnSoundsVolumeChanged;
		}
		
		private void OnDisable() {
			uiItem.OnClick -= HandleOnClick;
			
			Player.I.event_sound_volume_changed -= HandleOnSoundsVolumeChanged;
		}
		
		private void OnDestroy() {
			if(ActionsQueueManager.Inited) {
				ActionsQueueManager.I.RemoveAction(ActionType.Act_Obj_Demolish, this);
			}
			if(AppTimer.I != null) {
				AppTimer.I.event_GameTimeScaleChanged -= HandleGameTimeScaleChanged;
			}
		}
		
		public void HandleOnSoundsVolumeChanged() {
			// Maps the 0–100 player volume to 0–1, for example 70 gives 0.7.
			m_GremlinAudio.volume = Player.I.SoundVolume / 100.0f;
		}
		
		private void HandleOnClick() {
			GameLogicManager.I.SelectObject(this);
		}

		protected override void OnPathPointChanged() {
			base.OnPathPointChanged();
		}
		
		/// <summary>
		/// Once a fireman is coming it never restarts; it stops any running coroutine so only one
		/// runs.
		/// </summary>
		private void StartRunToNextPoint() {
			if(isWaitingForFireman) {
				return;
			}
			if(coroutine_RunToNextPoint != null) {
				StopCoroutine(coroutine_RunToNextPoint);
			}
			coroutine_RunToNextPoint = RunToNextPoint();
			StartCoroutine(coroutine_RunToNextPoint);
		}
		
		private IEnumerator coroutine_RunToNextPoint;
		bool isWaitingForFireman = false;
		private IEnumerator RunToNextPoint() {
			// A single-point path leaves the gremlin in place with the run animation.
			if(pathPoints.Count == 1) {
				PlayAnimation(ActionType.Act_None, kRunAnimationName);
				yield break;
			}
			if(pathPoints[curPathPointInd].delay != 0) {
				PlayAnimation(ActionType.Act_None, kRunAnimationName);
				yield return new WaitForSeconds(pathPoints[curPathPointInd].delay);
			}
			// Holds while paused, for example during a resource pickup.
			while(isRunPaused) {
				yield return new WaitForFixedUpdate();
			}
			if(isWaitingForFireman) {
				yield break;
			}
			PathPoint curPoint = pathPoints[curPathPointInd].point;
			// Removing a one-shot point leaves the index on the point that followed it.
			if(pathPoints[curPathPointInd].isOneShot) {
				pathPoints.RemoveAt(curPathPointInd);
			}
			else {
				curPathPointInd += pathDeltaInd;
			}
			// A closed loop whose last point equals the first wraps to index 1 and keeps its
			// direction. For points A,B,C,A, index 4 becomes 1.
			if(curPathPointInd == pathPoints.Count && pathPoints[pathPoints.Count-1].point == pathPoints[0].point) {
				curPathPointInd = 1;
			}
			// At an end it reverses and steps two back: with 3 points index 3 becomes 1, and going
			// back index -1 becomes 1.
			if((curPathPointInd == pathPoints.Count && pathDeltaInd == 1) || (curPathPointInd == -1 && pathDeltaInd == -1)) {				
				pathDeltaInd *= -1;
				curPathPointInd += pathDeltaInd*2;
				m_CurrentPassCount ++;
				if(m_CurrentPassCount > kPassCount) {
					if(coroutine_RunToNextPoint != null) {
						StopCoroutine(coroutine_RunToNextPoint);
					}
					RunToSpawnPoint();
					yield break;
				}
			}
			PathPoint nextPoint = pathPoints[curPathPointInd].point;
			// Records the point just left as its own path point before finding a path to the next
			// point; arrival calls StartRunToNextPoint again.
			this.ObjectPathPoint = curPoint;
			curPath = GetPathToPoint(nextPoint);
			StartRunToObject(StartRunToNextPoint, curPath);
		}
		
		public void PrepareForFireman() {
			isWaitingForFireman = true;
			if(coroutine_RunToNextPoint != null) {
				StopCoroutine(coroutine_RunToNextPoint);
			}
			PlayAnimation(ActionType.Act_None, kIdleAnimationName);
			isRunPaused = true;
			

			// A resource taken but not yet picked up gets its collider back and is let go, staying
			// on the map.
			if(IsHaveResource && m_IsResourcePickUp)
            {
				m_CurrentResource.GetComponent<Collider>().enabled = true;
				m_CurrentResource = null;
			}

		}
		
		public void FiremanReached(Fireman fireman) {
			isWaitingForFireman = true;
			if(coroutine_RunToNextPoint != null) {
				StopCoroutine(coroutine_RunToNextPoint);
			}
			isRunPaused = true;
			PlayAnimation(ActionType.Act_None, kIdleAnimationName);
			// The fireman takes over from here through OnGremlinReached; the colliders are turned
			// off so it can't be caught or clicked again.
			fireman.OnGremlinReached(this);
			aCollider.enabled = false;
			uiItem.GetComponent<Collider>().enabled = false;
			LookAt(fireman.transform.position);
		}

		public void RunToSpawnPoint() {
			// Only a gremlin caught by a fireman drops its resource as a reward.
			if(isWaitingForFireman) {
				DropResource();
			}

			isRunPaused = false;
			aCollider.gameObject.SetActive(false);
			uiItem.gameObject.SetActive(false);
			
			// Runs to the first point of the original path and deinitializes on arrival.
			curPath = GetPathToPoint(info.path.points[0].point);			
			StartRunToObject(() => {
				DeInit(true, 0.1f);
			}, curPath);
			animator.Play(kReturnToSpawnAnimationName);
			
		}
		
		private void HandleGameTimeScaleChanged(float val) {
			if(animator == null){
				return;
			}
			// On pause it stores the state hash and normalized time and plays idle. On unpause it
			// resumes the stored state at the same time, and -1 marks that nothing is stored.
			if(Mathf.Approximately(val, 0)) {
				//pause
				prevAnimNameHash = animator.GetCurrentAnimatorStateInfo(0).fullPathHash;
				prevAnimTime = animator.GetCurrentAnimatorStateInfo(0).normalizedTime;
				animator.Play(kIdleAnimationName);
			} else if(prevAnimNameHash != -1) {
				//unpause
				animator.Play(prevAnimNameHash, 0, prevAnimTime);
				prevAnimNameHash = -1;
				prevAnimTime = 0;
			}
		}
		
		protected float prevAnimTime;
		protected int prevAnimNameHash = -1;
		

		
//resources logic

    private bool m_IsResourcePickUp = false;
    private bool m_IsCanTakeResource = true;
    private Obstacle m_CurrentResource = null;
		
		/// <summary>
		/// A resource still carried is destroyed without reward; the enemy manager is told whether
		/// a fireman caught the gremlin.
		/// </summary>
		public override bool DeInit(bool destroy, float destroyDelay) {
			DestroyResource ();
			
			bool res = base.DeInit(destroy, destroyDelay);
			EnemyManager.I.HandleEnemyDestroyed(this, isWaitingForFireman);
			
			return res;
		}

        public bool IsHaveResource
        {
            get
            {
                return m_CurrentResource != null;
            }
        }

        public bool IsCanTakeResource
        {
            get
            {
                // m_IsCanTakeResource is cleared after a drop, so a gremlin that dropped a
                // resource never takes another.
                return !IsHaveResource && m_IsCanTakeResource;
            }
        }

        public void TakeResource(Obstacle _resource)
        {
            if (!IsCanTakeResource)
                return;
			
			// The gremlin stays paused until the PickUpResource animation event clears
			// isRunPaused.
			isRunPaused = true;
			PlayAnimation(ActionType.Act_None, kPickUpAnimationName);
			
			HandleOnSoundsVolumeChanged();
			m_GremlinAudio.Play();
			
			m_CurrentResource = _resource;
			m_CurrentResource.GetComponent<Collider>().enabled = false;
			m_IsResourcePickUp = true;
        }
		
		public void PickUpResource()
		{
			if (m_CurrentResource == null)
					return;

			// Hides the resource, parents it at the gremlin's origin and shows the icon with its
			// sprite name.
			m_CurrentResource.gameObject.SetActive(false);

			m_CurrentResource.gameObject.transform.parent = gameObject.transform;
			m_CurrentResource.gameObject.transform.localPosition = Vector3.zero;

			m_ResourceIcon.gameObject.SetActive (true);
			m_ResourceIcon.SetSprite(m_CurrentResource.spriteObject.CurrentSprite.name);


            isRunPaused = false;
            m_IsResourcePickUp = false;
		}

        private void DropResource()
        {
            // Nothing is dropped while a pickup is unfinished.
            if (m_IsResourcePickUp)
                return;

            if (!IsHaveResource)
                return;

            ResourcesAmount res = new ResourcesAmount();
            // Altar resources use the altar reward; others use their creator's Act_Res_Product
            // reward, added at the gremlin's position.
            if (m_CurrentResource.creator == ObjectType.Obj_Altar)
            {
                res.AddResources(ObjectsDataManager.I.GetAltarReward(m_CurrentResource.ObjectType));
            }
            else
            {
                res.AddResources(ObjectsDataManager.I.GetReward(m_CurrentResource.creator, ActionType.Act_Res_Product));
            }
            m_IsCanTakeResource = false;
			m_ResourceIcon.gameObject.SetActive(false);
            Player.I.AddResources(res, transform.position);
            DestroyResource();
        }

        private void DestroyResource()
        {
            if (!IsHaveResource)
                return;

            m_CurrentResource.DeInit(true, 0);
            m_CurrentResource = null;

        }
	}
}
