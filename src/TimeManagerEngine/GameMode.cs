/*
 * The timed mode, or the easy mode without a timer.
 */
namespace TimeManagerEngine
{
	public enum GameMode
	{
		classicMode = 0,
		easyMode = 1
	}
}
