/*
 * A holiday scene building that gets a collider on Init. Restore swaps in the lit sprite, rebuilds
 * the collider, sets isRestore and switches on every object in lights.
 */
using System;

using DG.Tweening;

using UnityEngine;

using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class HolidayScene : BaseBuilding {

		[HideInInspector]
		public bool isRestore;

		[SerializeField]
		private GameObject[] lights;

		public override void Init(ObjectType objType) {
			base.Init(objType);

			spriteObject.ForceCreateCollider();

		}

		public void Restore() {
			spriteObject.SetSprite(objectsAtlas, "holiday_scene_on");
			spriteObject.ForceCreateCollider();
			isRestore = true;

			foreach(var l in lights) {
				l.SetActive(true);
			}
		}
	}
}
