using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>A troll blocking a path point until a fireman's honk drives it away.</summary>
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
			DeInit(true, 1f);
		}
	}
}
