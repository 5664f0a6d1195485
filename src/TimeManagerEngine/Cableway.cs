/*
 * Broken until restored; then it shows whole.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>
	/// A click builds this while isRestore is false, and the finished build calls Restore.
	/// </summary>
	public class Cableway : BaseBuilding {
		[HideInInspector]
		public bool isRestore;

		public override void Init(ObjectType objType) {
			base.Init(objType);
			spriteObject.SetSprite(objectsAtlas, "cableway_broken");
		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "cableway");
			isRestore = true;
		}
	}
}
