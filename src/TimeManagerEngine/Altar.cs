/*
 * Broken until restored; then it shows whole and, as a production building does, makes a food,
 * wood, stone or gem at random, whose taking gives what the altar's config row says.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Altar : ProductionBuilding {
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

		protected override bool ShouldProduce() {
			return isRestored && base.ShouldProduce();
		}

		protected override ObjectType GetResType() {
			product_type = (ResourceType)Random.Range(0, (int)ResourceType.Res_Worker);
			return base.GetResType();
		}

		protected override int GetProductionTime() {
			return ObjectsDataManager.I.GetAltarProductionTime();
		}
	}
}
