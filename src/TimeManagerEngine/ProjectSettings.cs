/*
 * The build's flags and texts, set on the global object of the first scene.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class ProjectSettings : wqGlobalSingletonBehaviour<ProjectSettings>
	{
		public bool isTrophiesEnabled = true;
		public bool IsExstrasEnabled = true;
		public bool IsBonuseLevelsEnabled = true;
		public bool IsStrategyGuideEnabled = true;
		public bool showLocalizedGameName = true;
		public string copyright = "";
		public Texture2D cursorTexture;
	}
}
