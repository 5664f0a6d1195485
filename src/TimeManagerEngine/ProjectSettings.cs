using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>The build's flags and texts, set on the global object of the first scene.</summary>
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
