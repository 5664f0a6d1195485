/*
 * One stonehenge part whose sprite names include additionalInfo_2; for example, a value of 3 gives
 * stonehenge_part_3_broken. Init shows the broken sprite; Restore plays sparkles and shows the
 * _norm one. Both rebuild the collider.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class Stoneheadge : BaseBuilding {
		public ParticleSystem sparkleParticles;

		[HideInInspector]
		public bool isRestore;

		public override void Init(ObjectType objType) {
			base.Init(objType);


			spriteObject.SetSprite(objectsAtlas, "stonehenge_part_" + (additionalInfo_2) +  "_broken");
			spriteObject.ForceCreateCollider();
		}

		public void Restore() {
			sparkleParticles.Play();

			spriteObject.SetSprite(objectsAtlas, "stonehenge_part_" + (additionalInfo_2) + "_norm");
			spriteObject.ForceCreateCollider();
			isRestore = true;
		}
	}
}
