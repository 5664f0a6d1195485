/*
 * Shows a popup for an earned achievement. It plays a sound, runs the show animation, holds for 2
 * s, waits for the description panel to close, then runs the hide animation. IsAnimate stays true
 * from the start of the sequence until 0.5 s after the hide animation finishes.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class GameAchievementPanel : MonoBehaviour
	{

		public AchievementElement trophieIcon;
		public Animation anim;

		private bool isAnimate;

		public bool IsAnimate { get { return isAnimate; } }

		public void Show(AchievementType type)
		{
			AudioManager.I.PlaySound(AudioClipId.sound_achievement_earn);

			trophieIcon.Init(type);
			StartCoroutine(IE_Showing());
		}

		private IEnumerator IE_Showing()
		{
			isAnimate = true;

			anim.Play("game_achievement_show");
			while (anim.isPlaying)
				yield return 0;

			yield return new WaitForSeconds(2f);

			// The hide animation waits for as long as the achievement description panel is open.
			while (AchievementDescription.I.panel.activeSelf)
				yield return 0;

			anim.Play("game_achievement_hide");
			while (anim.isPlaying)
				yield return 0;

			yield return new WaitForSeconds(0.5f);

			isAnimate = false;
		}
	}
}
