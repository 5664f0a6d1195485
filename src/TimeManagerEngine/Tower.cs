/*
 * An Obstacle that shows a broken tower after the obstacle setup. Restore switches to the intact
 * sprite, rebuilds the collider, shows the signal and sets isRestore.
 */
using UnityEngine;

using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class Tower : Obstacle {

		[HideInInspector]
		public bool isRestore;
		[SerializeField]
		private GameObject signal;

		public override void Init(ObjectType objType) {
			base.Init(objType);

			spriteObject.SetSprite(objectsAtlas, "tower_broken");
			spriteObject.ForceCreateCollider();

		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "tower");
			spriteObject.ForceCreateCollider();
			signal.SetActive(true);
			isRestore = true;
		}
	}
}
