/*
 * Receives animation events from the fireman model and forwards them to the assigned Fireman;
 * BuildEfect only plays the water sound.
 */
using UnityEngine;

namespace TimeManagerEngine {
	public class FiremanAnimationEvents : MonoBehaviour {
	
		public Fireman target;
		
		public void WaterHitFinished() {
			target.WaterHitFinished();
		}
		public void HonkOnEnemyDone() {	
			target.HonkOnEnemyDone();
		}
		public void HonkFinished() {
			target.HonkFinished();
		}
		public void HonkStart() {
			target.HonkStart();
		}
		
		public void BuildEfect() {
			AudioManager.I.PlaySound(AudioClipId.sound_fireman_water);
		}
	}
}
