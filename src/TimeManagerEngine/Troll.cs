/*
 * A troll blocking a path point until a fireman's honk drives it away: it leaves the map as it
 * dies, and is destroyed when the fireman's work is done, which gives its reward.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Troll : BaseMapObject
	{
		public Animator animator;

		public void PlayDeathAnim (Fireman fireman)
		{
			if (uiItem != null)
			{
				uiItem.enabled = false;
			}
			if (animator != null)
			{
				animator.Play("Troll_death");
			}
			DeInit(false);
		}
	}
}
