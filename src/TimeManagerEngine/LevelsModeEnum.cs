namespace TimeManagerEngine
{
	/// <summary>Main levels or bonus levels. A map button of a main level is Common.</summary>
	public enum LevelsModeEnum
	{
		classicLevels = 0,
		bonusLevels = 1,
		Common = classicLevels
	}
}
