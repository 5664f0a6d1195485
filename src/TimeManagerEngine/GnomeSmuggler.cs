/*
 * A standing enemy placed on its path point in the workers layer. additionalInfo_2 set to 0 or 1
 * picks a facing rotation and a mirrored shadow position. On death it turns off its collider and
 * UI, triggers the Run animation and deinitializes after a 3-second delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Types = TimeManagerEngine.SaveLoadContract.Types;

namespace TimeManagerEngine {
	public class GnomeSmuggler : BaseMapObject {
		public tk2dSpriteAnimator animator;

		int yawn_time;

		public Transform PiratTransform;
		public Transform Shadow;
		
		/// <summary>
		/// Pulls the sprite 50 units toward the camera on z from the workers layer.
		/// </summary>
		private readonly Vector3 spriteOffset = new Vector3(0, 0, -50f);
		public override void Init(ObjectType objType) {
			base.Init(objType);
			transform.position = objectPathPoint.PointPosition + WorkersLayer + spriteOffset;
            if (additionalInfo_2 == 0) {
                var q = Quaternion.identity;
                q.eulerAngles = new Vector3(16, 220, 15);
                PiratTransform.localRotation = q;
				Shadow.localPosition = new Vector3(-14,-50,700);
            }
            else if (additionalInfo_2 == 1) {
                var q = Quaternion.identity;
                q.eulerAngles = new Vector3(16, 130, -15);
                PiratTransform.localRotation = q;
				Shadow.localPosition = new Vector3(14,-50,700);
            }
		}

		/// <summary>
		/// Yawns on every sixth call: yawn_time counts 0 to 5, plays stand for 0–4, yawn at 5, then
		/// resets to 0. Each call gives every Pirate renderer a fresh copy of sourceMat.
		/// </summary>
		void PlayNextClip(tk2dSpriteAnimator _animator, tk2dSpriteAnimationClip _clip) {
			if (additionalInfo_2 == 0)
			{
				string str_idle = yawn_time == 5 ? "Troll_yawn_left" : "Troll_stand_left";
				animator.Play(str_idle);	
			}
			else if (additionalInfo_2 == 1)
			{
				string str_idle = yawn_time == 5 ? "Troll_yawn_right" : "Troll_stand_right";
				animator.Play(str_idle);	
			}
			
			yawn_time = yawn_time != 5 ? yawn_time + 1 : 0;				

			var mat = new Material(sourceMat);
			foreach (var r in Pirate)
				r.material = mat;
		}
		
		
		public Renderer[] Pirate;
		public Material sourceMat;
		
		[SerializeField] MeshRenderer render;

		public void PlayDeathAnim(Fireman fireman) {
			
			// Disables collider and UI click first so the dying smuggler can't be selected again.
			GetComponent<Collider>().enabled = false;
			uiItem.enabled = false;
			
			PirateAnimator.SetTrigger("Run");
			DeInit(true, 3);
		}
		
		public override bool DeInit(bool destroy, float destroyDelay) {
			return base.DeInit(destroy, destroyDelay);
		}
		
		IEnumerator DeathEffect(float delay){
			yield return new WaitForSeconds(delay);
			EffectBase eff = EffectManager.I.CreateEffect(EffectType.kEffect_Butterflies, transform.position);
			render.enabled = false;
		}
		
		private bool _pirateDisaapear;
		private float PirateAlfa = 255;
		public float DisaapearSpeed;
		
		public Animator PirateAnimator;
		
		public void OnPirateStartMove()
		{
			// Animation event that flags the disappearance and hides the shadow.
			_pirateDisaapear = true;
			
			Shadow.gameObject.SetActive(false);
		}
	}
}
