/*
 * Decimal digit weights for each neighbour side, so a tile index reads as six 0/1 digits. Also
 * lists three indices that are marked as having several sprites.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{

	public class HexCellTileIndex
	{
		public static int kIndex_Up = 1;
		public static int kIndex_RightUp = 10;
		public static int kIndex_RightDown = 100;
		public static int kIndex_Down = 1000; 
		public static int kIndex_LeftDown = 10000;
		public static int kIndex_LeftUp = 100000;

		public static List<int> IndicesWithMultipleSprites = new List<int>( new [] {
				11011,
				101101,
				110110
		} );
	}
}
