/*
 * A statue shown broken, with a collider, on Init. Restore switches to the whole sprite, rebuilds
 * the collider, turns on the signal and sets isRestore.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Statue : BaseBuilding {

		[HideInInspector]
		public bool isRestore;
		public GameObject signal;
		public override void Init(ObjectType objType) {
			base.Init(objType);

			spriteObject.SetSprite(objectsAtlas, "statue_broken");
			spriteObject.ForceCreateCollider();
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "statue");
			spriteObject.ForceCreateCollider();
			signal.SetActive(true);

			isRestore = true;
		}
	}
}
