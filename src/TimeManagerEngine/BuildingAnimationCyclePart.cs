/*
 * One part of a building's work animation: it plays for its duration in game time, tells
 * event_animEvent when the product should show (at animEventTime, if set) and event_finished at
 * its end.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
	[Serializable]
	public class BuildingAnimationCyclePart
	{
		public Animation animation;
		public string clipName;
		public float duration = 1f;
		public float animEventTime = -1f;

		public event Action<BuildingAnimationCyclePart> event_finished;
		public event Action<BuildingAnimationCyclePart> event_animEvent;

		public bool isPlaying { get; private set; }

		float time;
		bool eventSent;

		public void Play ()
		{
			isPlaying = true;
			time = 0;
			eventSent = false;
			if (animation != null && !string.IsNullOrEmpty(clipName))
			{
				animation.Play(clipName);
			}
		}

		public void Stop ()
		{
			isPlaying = false;
			if (animation != null)
			{
				animation.Stop();
			}
		}

		public void Update ()
		{
			time += AppTimer.I != null ? AppTimer.I.gameDTime : Time.deltaTime;
			if (!eventSent && animEventTime >= 0 && time >= animEventTime)
			{
				eventSent = true;
				if (event_animEvent != null)
				{
					event_animEvent(this);
				}
			}
			if (time >= duration)
			{
				isPlaying = false;
				if (event_finished != null)
				{
					event_finished(this);
				}
			}
		}
	}
}
