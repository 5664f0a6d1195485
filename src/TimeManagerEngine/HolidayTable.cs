/*
 * A holiday table that gets a collider on Init. Restore shows a lit sprite, rebuilds the collider
 * and sets isRestore.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;

namespace TimeManagerEngine {
	public class HolidayTable : BaseBuilding {

		[HideInInspector]
		public bool isRestore;

		public override void Init(ObjectType objType) {
			base.Init(objType);

			spriteObject.ForceCreateCollider();
		}

		public void Restore() {
			// Integer Random.Range leaves out its upper bound, so this picks variant 1 or 2.
			spriteObject.SetSprite(objectsAtlas, "holiday_table_" + Random.Range(1, 3) + "_on");
			spriteObject.ForceCreateCollider();
			isRestore = true;
		}
	}
}
