/*
 * Flies a seed sprite from one point to another along an arched curve with star particles. It
 * holds at the target, stops the particles, then stops the effect.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class EffectSeed : EffectBase
    {
		public tk2dSpriteCollectionData	seedAtlas;
		public tk2dSprite 				seedSprite;
		public ParticleSystem 			starParticles;
	   
		public void Play(Vector3 from, Vector3 to, int seedIndex)
        {
            base.Play();
            seedSprite.SetSprite(seedAtlas, "seed_magic_tree_" + seedIndex.ToString());
            StartCoroutine(Flying(from, to));
        }

        private IEnumerator Flying(Vector3 from, Vector3 to)
        {
            // Both ends use the target's z so the flight stays on one depth plane.
            from.z = to.z;
            Vector3 fly_direction = to - from;
            float distance = fly_direction.magnitude;
            fly_direction.Normalize();

            Vector3 middle_pnt = from + fly_direction * distance / 2f;
            // The curve's control point is the straight-line midpoint raised 200 units above the
            // higher endpoint, which makes the arc.
            middle_pnt.y = Mathf.Max(from.y, to.y) + 200f;

            float curr_distance = 0;
            Vector3 currValue = Vector3.zero;
            Vector3 currPos = Vector3.zero;

            starParticles.Play();

            // Progress advances 900 units per second of straight-line distance, so a 450-unit
            // flight takes about 0.5 seconds. If from equals to, distance is 0, the loop is
            // skipped and the seed snaps to the target.
            while (curr_distance < distance)
            {
                currValue = fly_direction * 900f * AppTimer.I.guiDTime;
                curr_distance += currValue.magnitude;
                currPos = GetCurveValue(from, middle_pnt, to, curr_distance / distance);
                transform.position = currPos;
             yield return 0;
            }
            // Snaps to the exact target, since the last step can overshoot t=1.
            transform.position = to;
            
            // Holds at the target for 2 seconds, stops the particles, then waits 0.5 seconds so
            // they can fade before Stop.
            yield return new WaitForSeconds(2f);

            starParticles.Stop();
            yield return new WaitForSeconds(0.5f);
            
            Stop();
        }

        private static Vector3 GetCurveValue(Vector3 _p0, Vector3 _p1, Vector3 _p2, float _t)
        {
            // Quadratic Bezier. At t=0.5 it returns 0.25·p0 + 0.5·p1 + 0.25·p2.
            return _p0 * (1 - _t) * (1 - _t) + _p1 * 2 * _t * (1 - _t) + _p2 * _t * _t;
        }
		
    }
}
