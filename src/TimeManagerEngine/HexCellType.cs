/*
 * Integer codes for terrain types 0 to 13 and their count of 14. HexCell builds sprite names only
 * for codes 1 to 13, so code 0 gets no sprite.
 */
namespace TimeManagerEngine
{

public class HexCellType
{
	public const int kCell_Grass = 0;
	
	public const int kCell_Road = 1;
	public const int kCell_Water = 2;
	public const int kCell_Ground = 3;
	
	public const int kCell_GrassDark = 4;
	public const int kCell_GrassLight = 5;
	public const int kCell_ElfGrassDark = 6;
	public const int kCell_ElfGrassLight = 7;
	public const int kCell_GnomeGrassDark = 8;
	public const int kCell_GnomeGrasslight = 9;
	public const int kCell_SeaGrassDark = 10;
	public const int kCell_SeaGrassLight = 11;
	public const int kCell_MagicGrassDark = 12;
	public const int kCell_MagicGrassLight = 13;

	public const int kCellTypesNum = 14;
}
}
