/*
 * A map obstacle with two special kinds. A fern gets a spawned fern child, whose Animator flag
 * IsOpened tracks whether it is open, plus a path-blocker renderer. FernOpened opens the fern and
 * takes it off its path point; FernIdle closes it again after 30 units of game time. A waterlily
 * gets a sprite animator and, when additionalInfo_1 is 1, a kraken child with a box collider in
 * place of the mesh collider.
 */
using System.Collections;
using System.Collections.Generic;

using DG.Tweening;

using UnityEngine;
using UnityEngine.Rendering;

namespace TimeManagerEngine
{
	public class Obstacle : BaseMapObject {
		[HideInInspector]
		public ObjectType creator;
		public Renderer renderer_pathBlocker;

		private const string kIsOpenedBoolName = "IsOpened";
		private Animator fernAnimator;
		/// <summary>
		/// This is false for non-fern obstacles, which never get an animator.
		/// </summary>
		public bool IsOpened {
			get {
				if(fernAnimator == null) {
					return false;
				}

				return fernAnimator.GetBool(kIsOpenedBoolName);
			}
		}

		public Transform WorkPointsTransform;

		public override void Init(ObjectType objType) {
			base.Init(objType);

			spriteObject.ForceCreateCollider();

			if(IsFern) {
				renderer_pathBlocker.gameObject.SetActive(true);

				var fernGo = Instantiate(ObjectsManager.I.prefab_fern).transform;
				fernGo.parent = transform;
				fernGo.localPosition = new Vector3(0, 0, 20f);
				fernGo.name = "fern";
				GetComponent<Renderer>().enabled = false;

				fernAnimator = fernGo.gameObject.GetComponent<Animator>();

				var idleParticles = fernGo.Find("IdleParticles");
				if(idleParticles) {
					var ps = idleParticles.GetComponent<ParticleSystem>();
					if(ps) {
						// additionalInfo_1 picks the idle particle tilt: 1 gives -30 degrees, 2
						// gives 0 and 3 gives 15. Any other value keeps the prefab's rotation.
						switch(additionalInfo_1) {
						case 1:
							ps.startRotation = -30f*Mathf.Deg2Rad;
							break;
						case 2:
							ps.startRotation = 0f*Mathf.Deg2Rad;
							break;
						case 3:
							ps.startRotation = 15f*Mathf.Deg2Rad;
							break;
						}
					}
				}
			}

			if(IsWaterlily) {

				var sprAnim = gameObject.AddComponent<tk2dSpriteAnimator>();
				sprAnim.Library = AnimationsLibsManager.I.GetSpriteAnimationForObj(this);
				sprAnim.playAutomatically = false;

				// The kraken variant hides this object's own mesh and scales the work points up
				// 1.8 times.
				var isKraken = additionalInfo_1 == 1;
				GetComponent<MeshRenderer>().enabled = !isKraken;

				if(isKraken) {
					var kraken = Instantiate(ObjectsManager.I.prefab_kraken).transform;
					kraken.parent = transform;
					kraken.name = "kraken";
					WorkPointsTransform.localScale = new Vector3(1.8f, 1.8f, 1.8f);

					kraken.localPosition = new Vector3(0, 0, 0f);
					kraken.localEulerAngles = new Vector3(0f, 0, 0);

					// remove mesh collider
					Destroy(GetComponent<MeshCollider>());

					BoxCollider collider = gameObject.AddComponent(typeof(BoxCollider)) as BoxCollider;
					collider.size = new Vector3(250, 470, 1);
					collider.center = new Vector3(-10, 40, 0);
				}
			}
		}

		/// <summary>
		/// This needs a fern set up by Init, because fernAnimator is only assigned there. The path
		/// point stops listing this obstacle, and the blocker is hidden.
		/// </summary>
		public void FernOpened() {
			fernAnimator.SetBool(kIsOpenedBoolName, true);

			objectPathPoint?.PointObjects.Remove(this);
			GetComponent<MeshCollider>().enabled = false;
			if(objectPathPoint != null) {
				objectPathPoint.PointObjects.Remove(this);
			}
			renderer_pathBlocker.gameObject.SetActive(false);

		}

		/// <summary>
		/// The countdown adds game delta time each frame, so a paused game timer also pauses it.
		/// </summary>
		private IEnumerator FernIdle() {
			var maxTime = 30;
			var currentTime = 0f;
			while(currentTime < maxTime) {
				currentTime += AppTimer.I.gameDTime;
				yield return null;
			}

			fernAnimator.SetBool(kIsOpenedBoolName, false);

			GetComponent<MeshCollider>().enabled = true;
			if(objectPathPoint != null) {
				objectPathPoint.PointObjects.Add(this);
			}
		}
	}
}
