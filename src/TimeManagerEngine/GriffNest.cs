/*
 * Broken until restored; then it shows whole.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class GriffNest : BaseBuilding {
		[HideInInspector]
		public bool isRestore;

		public override void Init(ObjectType objType) {
			base.Init(objType);
			// Init always shows the nest broken, whatever the level data holds; only Restore swaps
			// the sprite and sets isRestore.
			spriteObject.SetSprite(objectsAtlas, "griffnest_broken");
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "griffnest");
			isRestore = true;
		}
	}
}
