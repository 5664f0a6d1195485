/*
 * A housing building whose level sets how many units it holds. Init credits the player with level
 * units of the resource that matches the house kind and records that kind in workerType. DeInit
 * takes the same amount back. InitWorkers needs workerType already set: it fills the workers list
 * by taking over another house's units and creating new ones up to level. SendWorker dispatches a
 * free unit to a target, HandleWorkerReturnedHome marks one as back, and both refresh the at-home
 * icons.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace TimeManagerEngine
{
	public class House : BaseBuilding {

		public BuildingAnimation anim_workerAtHome;
		public ResourceType workerType;

		public tk2dBaseSprite[] iconUnit;

		[Header("House Fields")]
		public List<Unit> workers = new List<Unit>();

		public bool haveFreeWorkers {
			get {
				return freeWorkersCount > 0;
			}
		}

		/// <summary>
		/// This is capacity minus busy units, not a count of idle list entries. With level 3 and
		/// one of three units busy it gives 2.
		/// </summary>
		public int freeWorkersCount {
			get {
				return level - workers.Count(a => !a.IsFree);
			}
		}

		public int workersCount {
			get {
				return level;
			}
		}

		public int workersAtHomeCount {
			get {
				return workers.Count(a => a.isAtHome);
			}
		}

		public override void Init(ObjectType objType) {
			base.Init(objType);
			if(anim_workerAtHome != null) {
				anim_workerAtHome.Play();
			}

			var resourceAmount = new ResourcesAmount();

			// Only the first matching house kind is credited. A house of none of these kinds
			// passes a fresh ResourcesAmount with no field set and keeps its serialized
			// workerType.
			if(IsHouse) {
				resourceAmount.worker = level;
				workerType = ResourceType.Res_Worker;
			} else if(IsFiremanHouse) {
				resourceAmount.fireman = level;
				workerType = ResourceType.Res_Fireman;
			} else if(IsWizardHouse) {
				resourceAmount.wizard = level;
				workerType = ResourceType.Res_Wizard;
			} else if(IsHumoristHouse) {
				resourceAmount.humorist = level;
				workerType = ResourceType.Res_Humorist;
			}
			Player.I.AddResources(resourceAmount);

		}

		public void InitWorkers(House fromHouse = null) {
			workers = new List<Unit>();

			if(fromHouse != null) {
				workers.AddRange(fromHouse.workers);
			}

			for(var i = 0; i < workers.Count; i++) {
				workers[i].objectHouse = this;
				workers[i].unitType = workerType;
			}

			// Units are created only for slots the inherited ones don't fill. For example, level 3
			// taking over 1 unit creates 2, each hidden, marked at home and placed at this house's
			// path point.
			for(var i = workers.Count; i < level; i++) {

				var prefab = ObjectsManager.I.prefab_worker;
				if(IsWizardHouse) {
					prefab = ObjectsManager.I.prefab_wizard;
				} else if(IsFiremanHouse) {
					prefab = ObjectsManager.I.prefab_fireman;
				} else if(IsHumoristHouse) {
					prefab = ObjectsManager.I.prefab_humorist;
				}
				var go = Instantiate(prefab);

				go.transform.position = ObjectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;

				var worker = go.GetComponent<Unit>();
				worker.objectHouse = this;
				worker.unitType = workerType;

				workers.Add(worker);
				worker.gameObject.SetActive(false);
				worker.isAtHome = true;

				worker.ObjectPathPoint = ObjectPathPoint;
			}
		}

		public override bool DeInit(bool destroy = false, float destroyDelay = 0) {
			var resourceAmount = new ResourcesAmount();

			if(IsHouse) {
				resourceAmount.worker = level;
			} else if(IsFiremanHouse) {
				resourceAmount.fireman = level;
			} else if(IsWizardHouse) {
				resourceAmount.wizard = level;
			} else if(IsHumoristHouse) {
				resourceAmount.humorist = level;
			}
			Player.I.DecreaseResources(resourceAmount);

			return base.DeInit(destroy, destroyDelay);
		}

		public Unit SendWorker(BaseObject objToWork, ActionType action) {
			// Callers need haveFreeWorkers to be true, because the first free unit found is used
			// directly.
			var worker = workers.FirstOrDefault(a => a.IsFree);

			// A unit that is hidden or has no path point starts from this house's path point.
			if(worker.ObjectPathPoint == null || !worker.gameObject.activeSelf) {
				worker.ObjectPathPoint = ObjectPathPoint;
			}

			worker.gameObject.SetActive(true);

			worker.currentAction = action;

			worker.StartRunToWorkObject(objToWork);

			worker.isAtHome = false;

			// The at-home animation stops once this dispatch leaves no free capacity.
			if(anim_workerAtHome != null && freeWorkersCount == 0) {
				anim_workerAtHome.Stop();
			}

			UpdateUnitIcons();
			return worker;
		}

		public void HandleWorkerReturnedHome(Unit worker) {
			if(anim_workerAtHome != null) {
				anim_workerAtHome.Play();
			}
			worker.isAtHome = true;
			UpdateUnitIcons();
		}

		private void UpdateUnitIcons() {
			for(var i = 0; i < iconUnit.Length; i++) {
				if(i < workersAtHomeCount) {
					iconUnit[i].GetComponent<Renderer>().enabled = true;
				} else {
					iconUnit[i].GetComponent<Renderer>().enabled = false;
				}
			}
		}

	}
}
