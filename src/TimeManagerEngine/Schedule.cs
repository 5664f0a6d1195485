/*
 * Runs an action later: after the delay in seconds, or on the next frame without one. With
 * gameTime the delay counts game time, which stops while the level is paused.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public static class Schedule
	{
		class Host : MonoBehaviour { }

		static Host host;

		public static void Action (Action action, float delay = 0, bool gameTime = false)
		{
			if (host == null)
			{
				var go = new GameObject("Schedule");
				host = go.AddComponent<Host>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			host.StartCoroutine(Run(action, delay, gameTime));
		}

		static IEnumerator Run (Action action, float delay, bool gameTime)
		{
			yield return null;
			float passed = Time.deltaTime;
			while (passed < delay)
			{
				yield return null;
				passed += gameTime && AppTimer.I != null ? AppTimer.I.gameDTime : Time.deltaTime;
			}
			action();
		}
	}
}
