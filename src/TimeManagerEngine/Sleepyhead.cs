/*
 * A sleeping dragon on the map. Init places it at its path point on the workers layer, tilts it,
 * and turns its model toward spawnPoint. ShowPanel remembers a fireman whose OnPanelClick runs
 * when the panel is clicked. PlayDeathAnim swaps in the flying model.
 */
using System;

using UnityEngine;

namespace TimeManagerEngine
{
	public class Sleepyhead : BaseMapObject {
		public Animator animator;
		public Transform modelPivot;
		public Renderer renderer_pathBlocker;

		public GameObject IdleDragon;
		public GameObject FlyDragon;

		public GameObject Panel;
		Fireman Unit;

		public override void Init(ObjectType objType) {
			base.Init(objType);

			transform.position = objectPathPoint.PointPosition + BaseMoveableObject.WorkersLayer;

			transform.localEulerAngles = new Vector3(-30f, 0, 0);

			// The yaw is the angle between up and the direction to spawnPoint, with depth removed,
			// and it is negated when that direction points left. For example, a target along +x
			// gives 90 degrees.
			var origin = modelPivot.localPosition;
			var target = spawnPoint;
			origin.z = spawnPoint.z;
			target = target - origin;
			target.Normalize();
			var angle = Mathf.Acos(Vector3.Dot(target, Vector3.up)) * Mathf.Rad2Deg;
			if(target.x < 0) {
				angle *= -1;
			}

			modelPivot.localEulerAngles = new Vector3(0, angle, 0);
		}

		public void PlayDeathAnim() {
			GetComponent<Collider>().enabled = false;
			uiItem.enabled = false;
			IdleDragon.SetActive(false);
			FlyDragon.SetActive(true);
			Panel.SetActive(false);
			animator.Play("sleepDead");
		}


		/// <summary>
		/// This returns false without calling the base, so none of the base DeInit work runs.
		/// </summary>
		public override bool DeInit(bool destroy, float destroyDelay) {
			return false;
		}

		public void ShowPanel(Fireman unit) {
			Unit = unit;
			Panel.SetActive(true);
		}

		public void OnClick() {
			Unit.OnPanelClick();
			Panel.SetActive(false);
			GetComponent<Collider>().enabled = false;
		}
	}
}
