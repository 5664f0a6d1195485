/*
 * Broken until restored; then it shows whole.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Wharf : BaseBuilding {
		[HideInInspector]
		public bool isRestore;

		public override void Init(ObjectType objType) {
			base.Init(objType);
			// Init shows the broken sprite after the base setup; only Restore switches to the
			// whole one and sets isRestore.
			spriteObject.SetSprite(objectsAtlas, "wharf_broken");
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "wharf");
			isRestore = true;
		}
	}
}
