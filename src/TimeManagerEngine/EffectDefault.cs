/*
 * An effect that plays for its life time in interface time, then stops.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectDefault : EffectBase
	{
		public float lifeTime = 1.5f;

		bool started;

		void Update ()
		{
			if (IsPlaying && !started)
			{
				started = true;
				StartCoroutine(Live());
			}
		}

		IEnumerator Live ()
		{
			float passed = 0;
			while (passed < lifeTime)
			{
				passed += AppTimer.I.guiDTime;
				yield return null;
			}
			Stop();
		}
	}
}
