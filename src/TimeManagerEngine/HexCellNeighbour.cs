/*
 * Positions of the six neighbours in a cell's neighbour list, from up round to left-up, plus their
 * count.
 */
namespace TimeManagerEngine
{

public class HexCellNeighbour
{
	public static int kNeighbour_Up = 0;
	public static int kNeighbour_RightUp = 1;
	public static int kNeighbour_RightDown = 2;
	public static int kNeighbour_Down = 3;
	public static int kNeighbour_LeftDown = 4;
	public static int kNeighbour_LeftUp = 5;
	
	public static int kNeighbourNum = 6;
}

}
