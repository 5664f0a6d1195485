/*
 * Game time and interface time. gameDTime is the frame's time scaled by gameTimeScale (0 pauses
 * the level); guiDTime is the frame's time unscaled, so menus and effects go on during a pause.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
	public class AppTimer : wqGlobalSingletonBehaviour<AppTimer>
	{
		float timeScale = 1f;

		public event Action<float> event_GameTimeScaleChanged;

		public float gameTimeScale
		{
			get { return timeScale; }
			set
			{
				timeScale = value;
				if (event_GameTimeScaleChanged != null)
				{
					event_GameTimeScaleChanged(value);
				}
			}
		}

		public float gameDTime { get { return Time.deltaTime * timeScale; } }

		public float guiDTime { get { return Time.deltaTime; } }
	}
}
