/*
 * An empty class with only a parameterless constructor.
 */
namespace TimeManagerEngine{

	public class HexGridData
	{
		public HexGridData()
		{

		}
	}
}
