using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>Broken until restored; then it shows whole.</summary>
	public class FishNet : BaseBuilding {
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
