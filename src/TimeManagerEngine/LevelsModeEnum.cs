/*
 * Main levels or bonus levels. A map button of a main level is Common.
 */
namespace TimeManagerEngine
{
	public enum LevelsModeEnum
	{
		classicLevels = 0,
		bonusLevels = 1,
		Common = classicLevels
	}
}
