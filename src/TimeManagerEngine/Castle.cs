/*
 * Broken until restored; then it shows whole.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Castle : BaseBuilding {
		/// <summary>
		/// Set only by Restore. Until then, GameLogicManager offers Act_Obj_Build for the castle.
		/// </summary>
		[HideInInspector]
		public bool isRestore;

		public override void Init(ObjectType objType) {
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "castle_broken");
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "castle");
			isRestore = true;
		}
	}
}
