/*
 * Kinds of achievement, numbered from 0 in the order listed, Expert5 to Expert50 first.
 */
namespace TimeManagerEngine
{
	public enum AchievementType
	{
		Expert5 = 0,
		Expert13,
		Expert25,
		Expert38,
		Expert50,
		HumensLands,
		MagicForest,
		GnomesLands,
		ElfsLands,
		DistantRegions,
		ArchersStand,
		MagicBerry,
		MagicMushrooms,
		OldMine,
		DragonReserve,
		MagicTree,
		PaperWithNotes,
		Weed,
		DwarfsSquad,
		DwarfSmuggler
	}
}
