/*
 * Names the save-game types of the map objects.
 */
namespace TimeManagerEngine
{
	public static class SaveLoadContract
	{
		public static class Types { }
	}
}
