/*
 * A building that produces items in repeating cycles. Update starts the playAnim coroutine
 * whenever no product is waiting, no cycle is running and game time is moving. The coroutine
 * counts production time, then OnProductionFinished plays a sound and an item-fly effect. When
 * that effect ends, OnItemFlyFinish spawns the product as a child and clears the running flag.
 * Because product stays set until something else clears it, a new cycle starts only after the
 * previous product is gone.
 */
using System.Collections;
using System.Linq;

using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace TimeManagerEngine {
	public class ProductionBuilding : BaseBuilding {
		public BaseObject product;
		public ResourceType product_type;
		public GameObject m_HumoristIcon;
		public GameObject m_ActiveHumoristIcon;
		protected bool isProductionAnimationPlaying;
		Humorist m_CurrentHumorist;

		public Humorist CurrentHumorist {
			get { return m_CurrentHumorist; }
			set { 
				m_CurrentHumorist = value;
				if(m_ActiveHumoristIcon)
					m_ActiveHumoristIcon.SetActive(m_CurrentHumorist!=null);
			}
		}

		/// <summary>
		/// This multiplies elapsed time, so with a humorist a 12-unit cycle takes 6 once the
		/// workers are in place.
		/// </summary>
		public float HumoristBoostScale
		{
			get {
				return CurrentHumorist == null ? 1f : 2f;
			}
		}

		public event System.Action productCreated_event;

		public override void Init(ObjectType objType) {
			base.Init(objType);
			isProductionAnimationPlaying = false;
		}

		private bool destroyed;
		public override bool DeInit(bool destroy = false, float destroyDelay = 0) {
			destroyed = true;
			return base.DeInit(destroy, destroyDelay);
		}

		/// <summary>
		/// The humorist icon shows only when the available action isn't an upgrade and a humorist
		/// house exists or is being built.
		/// </summary>
		private void Main() {
			if(m_HumoristIcon) {
				var action = GameLogicManager.I.GetAvailableAction(this);
				m_HumoristIcon.SetActive(action != ActionType.Act_Obj_Upgrade && HumoristExists());
			}
		}

		protected override void Update() {
			base.Update();
			if (ShouldProduce()) {
				StartCoroutine(playAnim());
			}
		}

		protected virtual bool ShouldProduce() {
			return product == null && !isProductionAnimationPlaying && AppTimer.Instance.gameTimeScale > 0;
		}

		protected virtual IEnumerator playAnim() {
			isProductionAnimationPlaying = true;

			var time = GetProductionTime();
			// A production time of 0 from the data falls back to 12.
			if (time == 0) {
				time = 12;
			}

			if(workAnim != null) {
				workAnim.Play();
			}

			float passedTime = 0;
			while(passedTime < time) {
				
				// Until all workers have arrived, time passes at the normal rate; the humorist
				// boost applies only once they are all there.
				if(!IsAllWorkersArrived) {
					passedTime += AppTimer.I.gameDTime;
				} else {
					passedTime += AppTimer.I.gameDTime * HumoristBoostScale;
				}
				
				yield return true;
				// The work animation restarts whenever all its cycle parts have stopped.
				if(workAnim != null) {
					if(!workAnim.cycleParts.Any(a => a.isPlaying)) {
						workAnim.Play();
					}
				}
			}
			
			OnProductionFinished();
		}

		protected virtual int GetProductionTime() {
			return ObjectsDataManager.I.GetProductionTime(ObjectType);
		}

		[ContextMenu("PRODUCE")]
		protected virtual void OnProductionFinished() {
			if(workAnim != null) {
				workAnim.StopImmediately();
			}

			var resType = GetResType();

			AudioManager.I.PlaySound(GetAudioClipId());

			Vector3 pos;
			// A zero spawnPoint counts as unset, so a random work point's visual position is used
			// instead.
			if(!Mathf.Approximately(spawnPoint.x, 0f) || !Mathf.Approximately(spawnPoint.y, 0f) || !Mathf.Approximately(spawnPoint.z, 0f)) {
				pos = transform.position + spawnPoint;
			} else {
				pos = workPoints.RandomElement().visualPoint.position;
			}
			pos.z -= 20;
			// This check comes after the sound, so a building removed during the cycle still plays
			// it but spawns no effect.
			if(destroyed) {
				return;
			}
			var effItemFly = EffectManager.I.CreateEffect(EffectType.kEffect_ItemFly, pos).gameObject.GetComponent<EffectItemFly>();
			effItemFly.OnFinishEffect += () => OnItemFlyFinish(resType);
			effItemFly.Play(transform.position, pos, resType);

			if(productCreated_event != null) {
				productCreated_event();
			}
		}

		/// <summary>
		/// The mapping goes by enum name: product_type's name must also exist in ObjectType, or
		/// Enum.Parse throws.
		/// </summary>
		protected virtual ObjectType GetResType() {
			return (ObjectType)System.Enum.Parse(typeof(ObjectType), product_type.ToString());
		}

		protected virtual void OnItemFlyFinish(ObjectType type) {
			if(destroyed) {
				return;
			}
			var objType = type;

			var prefab = ObjectsManager.I.GetPrefab(objType);
			Vector3 pos;
			if(!Mathf.Approximately(spawnPoint.x, 0f) || !Mathf.Approximately(spawnPoint.y, 0f) || !Mathf.Approximately(spawnPoint.z, 0f)) {
				pos = transform.position + spawnPoint;
			} else {
				pos = workPoints.RandomElement().visualPoint.position;
			}
			// The product's z is lowered by 9.5, while the fly effect's is lowered by 20.
			pos.z -= 9.5f;

			var objGo = Instantiate(prefab, pos, Quaternion.identity);
			objGo.transform.parent = transform;

			product = objGo.GetComponent<BaseObject>();
			product.ObjectID = Mathf.Abs(objGo.GetHashCode());
			product.ObjectPathPoint = ObjectPathPoint;
			product.Init(objType);

			if(m_CurrentHumorist != null) {
				product.RewardMultiplier = 2;
			}

			(product as Obstacle).creator = this.ObjectType;

			ObjectsManager.I.objectsList.Add(product);

			// The flag is cleared only here, which keeps Update from starting a second cycle while
			// the item is still flying.
			isProductionAnimationPlaying = false;
		}

		/// <summary>
		/// Resource types without a production sound fall back to the main menu music clip.
		/// </summary>
		protected virtual AudioClipId GetAudioClipId() {
			switch(product_type) {
			case ResourceType.Res_Food:
				return AudioClipId.sound_produce_food;
			case ResourceType.Res_Wood:
				return AudioClipId.sound_produce_wood;
			case ResourceType.Res_Stone:
				return AudioClipId.sound_produce_stone;
			case ResourceType.Res_Gem:
				return AudioClipId.sound_produce_crystal;
			default:
				return AudioClipId.music_main_menu;
			}
		}

		/// <summary>
		/// Each call scans the whole scene for a humorist house or for a building area set to build
		/// one.
		/// </summary>
		bool HumoristExists() {
			if(FindObjectsOfType<House>().Any(a => a.workerType == ResourceType.Res_Humorist)) {
				return true;
			}
			if(FindObjectsOfType<BuildingArea>().Any(a => a.objToBuild == ObjectType.Obj_HumoristHouse01)) {
				return true;
			}
			return false;
		}

	}
}
