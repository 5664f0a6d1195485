namespace TimeManagerEngine
{
	/// <summary>Names the save-game types of the map objects.</summary>
	public static class SaveLoadContract
	{
		public static class Types { }
	}
}
