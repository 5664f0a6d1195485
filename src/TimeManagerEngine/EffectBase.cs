/*
 * An effect EffectManager makes: it plays until Stop, and EffectManager removes it then. The
 * level's finish waits for playing effects unless they allow it.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectBase : MonoBehaviour
	{
		public bool canFinishLevelWhilePlaying;

		public bool IsPlaying { get; private set; }

		public bool IsCanFinishLevel { get { return !IsPlaying || canFinishLevelWhilePlaying; } }

		public void Play ()
		{
			IsPlaying = true;
		}

		public void Stop ()
		{
			IsPlaying = false;
		}
	}
}
