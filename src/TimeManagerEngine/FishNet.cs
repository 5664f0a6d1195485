/*
 * Broken until restored; then it shows whole.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class FishNet : BaseBuilding {
		/// <summary>
		/// Set only by Restore. GameLogicManager reads it to decide whether a click builds the fish
		/// net.
		/// </summary>
		[HideInInspector]
		public bool isRestore;

		public override void Init(ObjectType objType) {
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "fishnet_broken");
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "fishnet");
			isRestore = true;
		}
	}
}
