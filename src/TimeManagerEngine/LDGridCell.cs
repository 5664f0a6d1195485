/*
 * A hex cell of a level: its place in the grid, its type and its tile.
 */
namespace TimeManagerEngine
{
	public class LDGridCell
	{
		public int index_i;
		public int index_j;
		public int cell_type;
		public int cell_index;
	}
}
