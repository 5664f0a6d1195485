/*
 * The level's boosts: each cools down, is then ready, and once used works for its time before it
 * cools down again. Work speed doubles the speed of work while it works; freeze time stops the
 * level's timer.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BoostsManager : wqLocalSingletonBehaviour<BoostsManager>
	{
		public enum BoostType
		{
			WorkSpeed = 0,
			FreezeTime = 1
		}

		public class Boost
		{
			public bool isAvailable;
			public bool isWorking;
			public float RemainingCooldownTime;
			public float remainingWorkTime;
			/// <summary>
			/// Ready only when the boost is available, not running, and its cooldown has reached 0.
			/// </summary>
			public bool isReadyToUse { get { return isAvailable && !isWorking && RemainingCooldownTime <= 0; } }
		}

		/// <summary>
		/// Times are in seconds of game time. LoadBoosts starts each boost at its full cooldown, so
		/// WorkSpeed is first usable 60 s into the level.
		/// </summary>
		public static Dictionary<BoostType, float> BoostCooldownTime = new Dictionary<BoostType, float>
		{
			{ BoostType.WorkSpeed, 60f },
			{ BoostType.FreezeTime, 90f },
		};

		public static Dictionary<BoostType, float> BoostWorkTime = new Dictionary<BoostType, float>
		{
			{ BoostType.WorkSpeed, 20f },
			{ BoostType.FreezeTime, 15f },
		};

		public Dictionary<BoostType, Boost> boosts;

		/// <summary>
		/// Returns 2 while WorkSpeed runs, and 1 otherwise, including before LoadBoosts.
		/// </summary>
		public float WorkSpeedCoeff
		{
			get { return boosts != null && boosts[BoostType.WorkSpeed].isWorking ? 2f : 1f; }
		}

		public void LoadBoosts (List<BoostType> available)
		{
			boosts = new Dictionary<BoostType, Boost>();
			foreach (BoostType type in System.Enum.GetValues(typeof(BoostType)))
			{
				// Every BoostType gets an entry. An unavailable boost still counts its cooldown
				// down but never becomes ready.
				boosts[type] = new Boost { isAvailable = available.Contains(type), RemainingCooldownTime = BoostCooldownTime[type] };
			}
		}

		public void UseBoost (BoostType type)
		{
			var boost = boosts[type];
			// Calls for a boost that is not ready do nothing.
			if (!boost.isReadyToUse)
			{
				return;
			}
			boost.isWorking = true;
			boost.remainingWorkTime = BoostWorkTime[type];
		}

		void Update ()
		{
			if (boosts == null)
			{
				return;
			}
			// Both timers use game time, so a pause stops cooldown and work time alike.
			float dt = AppTimer.I.gameDTime;
			foreach (var pair in boosts)
			{
				var boost = pair.Value;
				if (boost.isWorking)
				{
					boost.remainingWorkTime -= dt;
					if (boost.remainingWorkTime <= 0)
					{
						boost.isWorking = false;
						boost.remainingWorkTime = 0;
						// A finished boost restarts its full cooldown. For example, WorkSpeed runs
						// 20 s and then cools down 60 s, so it is next usable 80 s after use.
						boost.RemainingCooldownTime = BoostCooldownTime[pair.Key];
					}
				}
				else if (boost.RemainingCooldownTime > 0)
				{
					// Clamped so the cooldown never goes below 0.
					boost.RemainingCooldownTime = Mathf.Max(0, boost.RemainingCooldownTime - dt);
				}
			}
		}
	}
}
