namespace TimeManagerEngine
{
	/// <summary>The timed mode, or the easy mode without a timer.</summary>
	public enum GameMode
	{
		classicMode = 0,
		easyMode = 1
	}
}
