/*
 * Broken until restored; then it shows whole.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class DeadTree : BaseBuilding {
		/// <summary>
		/// Set only by Restore. GameLogicManager reads it to decide whether a click builds the
		/// tree.
		/// </summary>
		[HideInInspector]
		public bool isRestored;

		public override void Init(ObjectType objType) {
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "dead_tree_broken");
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "dead_tree");
			isRestored = true;
		}
	}
}
