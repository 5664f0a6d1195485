/*
 * Broken until restored; then it shows whole.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Beehives : BaseBuilding {
		/// <summary>
		/// Set only by Restore. GameLogicManager reads it to decide whether a click builds the
		/// beehives.
		/// </summary>
		[HideInInspector]
		public bool isRestore;

		public override void Init(ObjectType objType) {
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "beehives_broken");
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "beehives");
			isRestore = true;
		}
	}
}
