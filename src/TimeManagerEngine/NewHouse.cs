/*
 * A house that shows the House sprite with a collider on Init. Restore reapplies both, turns on
 * the signal object and sets isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class NewHouse : BaseBuilding {

		[HideInInspector]
		public bool isRestore;

		public GameObject signal;
		public override void Init(ObjectType objType) {
			base.Init(objType);

			spriteObject.SetSprite(objectsAtlas, "House");
			spriteObject.ForceCreateCollider();
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "House");
			spriteObject.ForceCreateCollider();
			signal.SetActive(true);

			isRestore = true;
		}
	}
}
