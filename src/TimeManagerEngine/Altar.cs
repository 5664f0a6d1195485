/*
 * Broken until restored; then it shows whole.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Altar : BaseBuilding {
		[HideInInspector]
		public bool isRestored;

		public override void Init(ObjectType objType) {
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "altar_broken");
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "altar");
			isRestored = true;
		}
	}
}
