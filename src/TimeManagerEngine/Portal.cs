/*
 * Portals pair up as they initialise, matching on equal additionalInfo_1 and additionalInfo_2,
 * through a static list of unmatched portals. An additionalInfo_1 of 1 makes a portal start
 * inactive. Activating one portal activates its partner too. A moveable object handed to an active
 * portal is moved to that portal's fake work point, keeping its z.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace TimeManagerEngine
{
	public class Portal : BaseBuilding {

		/// <summary>
		/// This list is shared by all portals and reset to null once it empties, so a later pair
		/// starts with a fresh list.
		/// </summary>
		static List<Portal> portalsHaventOtherPortal = null;
		[HideInInspector]
		public bool isActivated;
		public override void Init(ObjectType objType) {
			base.Init(objType);
			isActivated = !(additionalInfo_1 == 1);

			spriteObject.ForceCreateCollider();

			if(otherPortal == null) {
				FindOtherPortal();
			}
		}

		/// <summary>
		/// For example, with two portals coded (1, 7): the first finds no match and waits in the
		/// list. The second matches it, links both ways and removes it.
		/// </summary>
		private void FindOtherPortal() {
			if(portalsHaventOtherPortal != null)
				if((otherPortal = portalsHaventOtherPortal.FirstOrDefault(x => x.additionalInfo_1.Equals(additionalInfo_1) && x.additionalInfo_2.Equals(additionalInfo_2))) != null) {
					otherPortal.otherPortal = this;
					portalsHaventOtherPortal.Remove(otherPortal);

					if(portalsHaventOtherPortal.Count == 0)
						portalsHaventOtherPortal = null;
					return;
				}
			if(portalsHaventOtherPortal == null) {
				portalsHaventOtherPortal = new List<Portal>();
			}
			portalsHaventOtherPortal.Add(this);
		}

		private Portal otherPortal;
		public void Activate() {
			if(isActivated)
				return;

			Activate(true);
		}

		public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj) {
			if(!isActivated)
				return;
			obj.transform.position = new Vector3(fakeWorkPoint.visualPoint.position.x, fakeWorkPoint.visualPoint.position.y, obj.transform.position.z);

			CreateUnitTeleportedEffect();
			otherPortal.CreateUnitTeleportedEffect();

			AudioManager.I.PlaySound(AudioClipId.sound_portal);
		}

		private void CreateUnitTeleportedEffect() {
			effectPos = transform.position;
			effectPos.z -= 20f;
			effect = EffectManager.I.CreateEffect(EffectType.kEffect_FarmGrow, effectPos);
		}

		/// <summary>
		/// The flag stops the partner from calling back, so activation spreads at most one hop.
		/// </summary>
		private void Activate(bool activateOtherPortal) {
			isActivated = true;

			// hack
			spriteObject.SetSprite(objectsAtlas, spriteObject.CurrentSprite.name.Replace("_disabled", string.Empty));
			spriteObject.ForceCreateCollider();

			if(activateOtherPortal && otherPortal != null) {
				otherPortal.Activate(false);
			}
		}
	}
}
