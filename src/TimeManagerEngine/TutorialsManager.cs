/*
 * Launches the tutorial of the main level in play, when tutorials are on, once the game time runs;
 * turning tutorials off hides it and on again shows it where it stands.
 */
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class TutorialsManager : wqLocalSingletonBehaviour<TutorialsManager>
	{
		TutorialImplementation current;

		public bool HasImplementationForLevel (int level)
		{
			return Implementations.Any(a => a.level == level);
		}

		TutorialImplementation[] Implementations { get { return GetComponentsInChildren<TutorialImplementation>(true); } }

		void Start ()
		{
			AppTimer.I.event_GameTimeScaleChanged += HandleTimeScaleChanged;
			Player.I.event_tutorial_enabled_changed += HandleTutorialEnabledChanged;
		}

		public override void DoDestroy ()
		{
			if (AppTimer.I != null)
			{
				AppTimer.I.event_GameTimeScaleChanged -= HandleTimeScaleChanged;
			}
			if (Player.I != null)
			{
				Player.I.event_tutorial_enabled_changed -= HandleTutorialEnabledChanged;
			}
			base.DoDestroy();
		}

		/// <summary>
		/// Turning tutorials off hides the steps of the launched one (their parent), which goes on waiting meanwhile;
		/// turning them on shows it again where it stands, or launches it.
		/// </summary>
		void HandleTutorialEnabledChanged ()
		{
			if (current != null)
			{
				current.steps[0].transform.parent.gameObject.SetActive(Player.I.TutorialEnabled);
			}
			else
			{
				HandleTimeScaleChanged(AppTimer.I.gameTimeScale);
			}
		}

		void HandleTimeScaleChanged (float scale)
		{
			if (scale <= 0 || current != null || !Player.I.TutorialEnabled || Player.I.SelectedLevelsMode != LevelsModeEnum.classicLevels)
			{
				return;
			}
			current = Implementations.FirstOrDefault(a => a.level == Player.I.CurrentLevel);
			if (current != null)
			{
				current.gameObject.SetActive(true);
				current.Launch();
			}
		}
	}
}
