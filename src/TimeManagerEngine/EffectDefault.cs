using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>An effect that plays for its life time in interface time, then stops.</summary>
	public class EffectDefault : EffectBase
	{
		public float lifeTime = 1.5f;

		void Update ()
		{
			if (IsPlaying && !started)
			{
				started = true;
				StartCoroutine(Live());
			}
		}

		bool started;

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
