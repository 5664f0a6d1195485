/*
 * Maps game enum values to fixed data: how long each action takes, which category an object type
 * falls in, which type an upgrade leads to, and which text keys name object types, tasks and
 * achievements. The class is static and has no fields, so each method depends only on its
 * argument, and callers may use any method in any order. Most category tests compare against
 * explicit enum values. A few rely on the numeric order of ObjectType values, and IsResource and
 * GetUpgradeType work from the enum member names. The three lookup methods return empty strings
 * for values they do not map.
 */
using System;
using System.Reflection;
using SPellCast2Core.Constants;

namespace TimeManagerEngine
{
	/// <summary>
	/// Holds no state, so every method here is a pure lookup over its argument plus the ObjectType,
	/// ActionType, TaskType and AchievementType enums imported from SPellCast2Core.Constants.
	/// </summary>
	public static class GameConsts
	{
		/// <summary>
		/// Returns a fixed duration for an action type. The unit is whatever the caller's timer
		/// uses, since nothing here converts it.
		/// </summary>
		public static float GetActionTime (ActionType act)
		{
			// Build, upgrade and demolish share 5 and work and obstacle removal share 3, so
			// changing one of them leaves the others of its group untouched.
			switch (act) {
			case ActionType.Act_Obj_Build:
				return 5f;
			case ActionType.Act_Obj_Upgrade:
				return 5f;
			case ActionType.Act_Obj_Work:
				return 3f;
			case ActionType.Act_Obj_Demolish:
				return 5f;
			case ActionType.Act_Res_Take:
				return 0.1f;
			case ActionType.Act_Obst_Remove:
				return 3f;
			case ActionType.Act_Obj_SpeedUpProduction:
				// The integer literal 20 converts implicitly to 20f. It is the largest duration in
				// this table.
				return 20;
			// Any action not listed, including an int cast to ActionType that names no member,
			// yields 0. Callers get the same result for both.
			default:
				return 0;
			}
		}

		//---------------------------------------------------------------------

		public static bool IsBuildingPlace (ObjectType objType)
		{
			// Only the single building-place value matches; unlike the building families below, it
			// has no numbered levels.
			return objType == ObjectType.Obj_BuildingPlace;
		}

		//---------------------------------------------------------------------

		public static bool IsHouse (ObjectType objType)
		{
			// Range test over the numeric enum values, e.g. Obj_House02 passes because it sits
			// between Obj_House01 and Obj_House03. Any member whose value falls numerically inside
			// that range also counts as a house, so reordering the enum changes the result.
			return (objType >= ObjectType.Obj_House01 && objType <= ObjectType.Obj_House03);
		}

		//---------------------------------------------------------------------

		public static bool IsFiremanHouse (ObjectType objType)
		{
			// Explicit equality against the three Obj_Gnomebase levels, so this test does not
			// depend on where those members sit in the enum.
			return objType == ObjectType.Obj_Gnomebase01 || 
				objType == ObjectType.Obj_Gnomebase02 || 
				objType == ObjectType.Obj_Gnomebase03;
		}

		//---------------------------------------------------------------------

		public static bool IsWizardHouse (ObjectType objType)
		{
			// Explicit equality against the three Obj_Elftree levels; enum order does not matter
			// here.
			return objType == ObjectType.Obj_Elftree01 || 
				objType == ObjectType.Obj_Elftree02 || 
				objType == ObjectType.Obj_Elftree03;
		}

		//---------------------------------------------------------------------

		public static bool IsHumoristHouse (ObjectType objType)
		{
			// Matches exactly the three Obj_HumoristHouse levels by equality, independent of enum
			// order.
			return objType == ObjectType.Obj_HumoristHouse01 || 
				objType == ObjectType.Obj_HumoristHouse02 || 
				objType == ObjectType.Obj_HumoristHouse03;
		}

		//---------------------------------------------------------------------

		public static bool IsMill (ObjectType objType)
		{
			// Numeric range check like IsHouse: correct only while Obj_Mill01 to Obj_Mill03 are
			// contiguous with nothing else between them.
			return (objType >= ObjectType.Obj_Mill01 && objType <= ObjectType.Obj_Mill03);
		}

		//---------------------------------------------------------------------

		public static bool IsSawmill (ObjectType objType)
		{
			// Same range rule as IsMill, over the Obj_Sawmill01 to Obj_Sawmill03 values.
			return (objType >= ObjectType.Obj_Sawmill01 && objType <= ObjectType.Obj_Sawmill03);
		}

		//---------------------------------------------------------------------

		public static bool IsQuarry (ObjectType objType)
		{
			// Same range rule as IsMill, over the Obj_Quarry01 to Obj_Quarry03 values.
			return (objType >= ObjectType.Obj_Quarry01 && objType <= ObjectType.Obj_Quarry03);
		}

		//---------------------------------------------------------------------

		public static bool IsMine (ObjectType objType)
		{
			// Same range rule as IsMill, over the Obj_Mine01 to Obj_Mine03 values.
			return (objType >= ObjectType.Obj_Mine01 && objType <= ObjectType.Obj_Mine03);
		}

		//---------------------------------------------------------------------

		public static bool IsFarm (ObjectType objType)
		{
			// Farms have four variants, one more than the other building families, and
			// GetUpgradeType treats all four alike.
			return objType == ObjectType.Obj_Farm01 ||
				objType == ObjectType.Obj_Farm02 ||
				objType == ObjectType.Obj_Farm03 ||
				objType == ObjectType.Obj_Farm04;
		}

		//---------------------------------------------------------------------

		public static bool IsObstacle (ObjectType objType)
		{
			// Union of the obstacle family tests plus IsWeed, IsGnomeSmuggler and IsTower, so an
			// Obj_Tower also counts as an obstacle. Obst_Bees and Obj_Behives are not in this
			// list, so IsObstacle returns false for them.
			return  IsObst_Bridge (objType) || 
				IsObst_Pit (objType) || 
				IsObst_Stone (objType) || 
				IsObst_Swamp (objType) ||
				IsObst_Wood (objType) || 
				IsObst_Sleepyhead (objType) || 
				IsObst_Troll (objType) || 
				IsObst_Waterlily (objType) ||
				IsObst_Fern (objType) || 
				IsObst_Elfgates (objType) ||
				IsWeed (objType) || 
				IsGnomeSmuggler (objType) || 
				IsTower (objType);
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Elfgates (ObjectType objType)
		{
			// True for either gate value, each checked by its own single-value method below.
			return IsObst_Elfgates1 (objType) || IsObst_Elfgates2 (objType);
		}

		//---------------------------------------------------------------------

		public static bool IsResource (ObjectType objType)
		{
			// Name-based test: Res_Food gives "Res_Food" and passes. An int cast to ObjectType
			// that names no member prints as digits and fails. Adding a member whose name starts
			// with Res_ makes it a resource automatically, and renaming one away from that prefix
			// removes it.
			return objType.ToString ().StartsWith ("Res_");
		}

		//---------------------------------------------------------------------

		public static bool IsFood (ObjectType objType)
		{
			// Each of the four resource tests that follow matches exactly one Res_ member, while
			// IsResource matches any member with that prefix.
			return objType == ObjectType.Res_Food;
		}

		//---------------------------------------------------------------------

		public static bool IsWood (ObjectType objType)
		{
			return objType == ObjectType.Res_Wood;
		}

		//---------------------------------------------------------------------

		public static bool IsStone (ObjectType objType)
		{
			return objType == ObjectType.Res_Stone;
		}

		//---------------------------------------------------------------------

		public static bool IsGem (ObjectType objType)
		{
			return objType == ObjectType.Res_Gem;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Bridge (ObjectType objType)
		{
			// Matches the four Obst_Bridge variants by equality.
			return objType == ObjectType.Obst_Bridge01 ||
				objType == ObjectType.Obst_Bridge02 ||
				objType == ObjectType.Obst_Bridge03 ||
				objType == ObjectType.Obst_Bridge04;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Fern (ObjectType objType)
		{
			// Only Obst_Fern01 matches; no other fern variant is tested.
			return objType == ObjectType.Obst_Fern01;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Waterlily (ObjectType objType)
		{
			// Performs the same comparison as IsWaterlily further down, so both return the same
			// result for every input.
			return objType == ObjectType.Obst_Waterlily;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Stone (ObjectType objType)
		{
			// Matches the three Obst_Stone levels by equality.
			return objType == ObjectType.Obst_Stone01 ||
				objType == ObjectType.Obst_Stone02 ||
				objType == ObjectType.Obst_Stone03;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Wood (ObjectType objType)
		{
			// Matches the three Obst_Wood levels by equality.
			return objType == ObjectType.Obst_Wood01 ||
				objType == ObjectType.Obst_Wood02 ||
				objType == ObjectType.Obst_Wood03;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Swamp (ObjectType objType)
		{
			// Matches the three Obst_Swamp levels by equality.
			return objType == ObjectType.Obst_Swamp01 ||
				objType == ObjectType.Obst_Swamp02 ||
				objType == ObjectType.Obst_Swamp03;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Pit (ObjectType objType)
		{
			// Matches the three Obst_Pit levels by equality.
			return objType == ObjectType.Obst_Pit01 ||
				objType == ObjectType.Obst_Pit02 ||
				objType == ObjectType.Obst_Pit03;
		}

		//---------------------------------------------------------------------

		public static bool IsDeadTree (ObjectType objType)
		{
			return objType == ObjectType.Obj_DeadTree;
		}

		//---------------------------------------------------------------------

		public static bool IsGardenTree (ObjectType objType)
		{
			return objType == ObjectType.Obj_GardenTree;
		}
		//---------------------------------------------------------------------

		public static bool IsStoneheadge (ObjectType objType)
		{
			return objType == ObjectType.Obj_Stoneheadge;
		}
		//---------------------------------------------------------------------

		public static bool IsMagicTree (ObjectType objType)
		{
			return objType == ObjectType.Obj_MagicTree;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Bees (ObjectType objType)
		{
			// Single-value test for Obst_Bees. IsObstacle does not call it, so bees are not
			// reported as an obstacle there.
			return objType == ObjectType.Obst_Bees;
		}

		//---------------------------------------------------------------------

		public static bool IsBeeHives (ObjectType objType)
		{
			// Compares against the member named Obj_Behives, spelled as the enum declares it.
			return objType == ObjectType.Obj_Behives;
		}

		//---------------------------------------------------------------------

		public static bool IsFishNet (ObjectType objType)
		{
			return objType == ObjectType.Obj_FishNet;
		}

		//---------------------------------------------------------------------

		public static bool IsTower (ObjectType objType)
		{
			// Obj_Tower matches here, and through IsObstacle it also counts as an obstacle.
			return objType == ObjectType.Obj_Tower;
		}

		//---------------------------------------------------------------------

		public static bool IsCastle (ObjectType objType)
		{
			return objType == ObjectType.Obj_Castle;
		}

		//---------------------------------------------------------------------

		public static bool IsStatue (ObjectType objType)
		{
			return objType == ObjectType.Obj_Statue;
		}

		//---------------------------------------------------------------------

		public static bool IsNewHouse (ObjectType objType)
		{
			// Matches the NewBuilding member, whose info name in ObjectTypeToInfoName is the plain
			// key "House".
			return objType == ObjectType.NewBuilding;
		}

		//---------------------------------------------------------------------

		public static bool IsWharf (ObjectType objType)
		{
			return objType == ObjectType.Obj_Wharf;
		}

		//---------------------------------------------------------------------

		public static bool IsWaterlily (ObjectType objType)
		{
			// Same value as IsObst_Waterlily; either method can be used.
			return objType == ObjectType.Obst_Waterlily;
		}

		//---------------------------------------------------------------------

		public static bool IsPortal (ObjectType objType)
		{
			return objType == ObjectType.Obj_Portal;
		}

		//---------------------------------------------------------------------

		public static bool IsCableway (ObjectType objType)
		{
			return objType == ObjectType.Obj_Cableway;
		}

		//---------------------------------------------------------------------

		public static bool IsAltar (ObjectType objType)
		{
			return objType == ObjectType.Obj_Altar;
		}

		//---------------------------------------------------------------------

		public static bool IsWaterColumn (ObjectType objType)
		{
			return objType == ObjectType.Obj_WaterColumn;
		}

		//---------------------------------------------------------------------

		public static bool IsProductionBuilding (ObjectType objType)
		{
			// Mills, mines, quarries and sawmills form the production set. Farms are not included,
			// which is why GetUpgradeType checks farms separately before this test.
			return IsMill (objType) || IsMine (objType) || IsQuarry (objType) || IsSawmill (objType);
		}
		//---------------------------------------------------------------------

		public static bool IsHall (ObjectType objType)
		{
			// Returns true only for Obj_Market.
			return objType == ObjectType.Obj_Market;
		}

		//---------------------------------------------------------------------

		public static bool IsGremlin (ObjectType objType)
		{
			// Matches the kObject_Enemy_Gremlin member; ObjectTypeToInfoName has no key for it and
			// returns empty.
			return objType == ObjectType.kObject_Enemy_Gremlin;
		}

		//---------------------------------------------------------------------

		public static bool IsChest (ObjectType objType)
		{
			// Matches the kObject_Enemy_Chest member; it also has no info name and falls to the
			// empty default there.
			return objType == ObjectType.kObject_Enemy_Chest;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Sleepyhead (ObjectType objType)
		{
			// Compares against the member spelled Obst_Slepyhead, which is also the member mapped
			// to "game_hnt_obstacle09".
			return objType == ObjectType.Obst_Slepyhead;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Troll (ObjectType objType)
		{
			return objType == ObjectType.Obst_Troll;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Elfgates1 (ObjectType objType)
		{
			// Matches only Object_Obst_Elfgates01; IsObst_Elfgates combines it with the second
			// gate.
			return objType == ObjectType.Object_Obst_Elfgates01;
		}

		//---------------------------------------------------------------------

		public static bool IsObst_Elfgates2 (ObjectType objType)
		{
			// Matches only Object_Obst_Elfgates02.
			return objType == ObjectType.Object_Obst_Elfgates02;        
		}

		//---------------------------------------------------------------------

		public static bool IsObj_Ship (ObjectType objType)
		{
			return objType == ObjectType.Obj_Ship;
		}

		//---------------------------------------------------------------------

		public static bool IsObj_Griffonnest (ObjectType objType)
		{
			// Matches the Object_Obj_Griffonnest member.
			return objType == ObjectType.Object_Obj_Griffonnest;
		}

		//---------------------------------------------------------------------

		public static bool IsItem (ObjectType objType)
		{
			// Union of the four Item_ tests below. Unlike IsResource, membership is by explicit
			// value, so a new Item_ member is not included until it is added here.
			return IsMagicBerry (objType) ||
				IsArcheStand  (objType)  ||
				IsPaperWithNotes (objType) ||
				IsMagicMushroom(objType);       
		}

		//---------------------------------------------------------------------
		public static bool IsMagicBerry (ObjectType objType)
		{
			return objType == ObjectType.Item_MagicBerry;
		}

		//---------------------------------------------------------------------
		public static bool IsArcheStand (ObjectType objType)
		{
			return objType == ObjectType.Item_ArcherStand;
		}

		//---------------------------------------------------------------------
		public static bool IsPaperWithNotes (ObjectType objType)
		{
			return objType == ObjectType.Item_PaperWithNotes;
		}

		//---------------------------------------------------------------------
		public static bool IsMagicMushroom (ObjectType objType)
		{
			return objType == ObjectType.Item_MagicMushroom;
		}

		//---------------------------------------------------------------------
		public static bool IsOldMine (ObjectType objType)
		{
			return objType == ObjectType.Obj_OldMine;
		}

		//---------------------------------------------------------------------
		public static bool IsWeed (ObjectType objType)
		{
			// Matches Obj_Obst_Weed, which IsObstacle includes.
			return objType == ObjectType.Obj_Obst_Weed;
		}

		//---------------------------------------------------------------------
		public static bool IsMagicalTree (ObjectType objType)
		{
			return objType == ObjectType.Obj_Magical_Tree;
		}

		//---------------------------------------------------------------------
		public static bool IsZiggurat (ObjectType objType)
		{
			return objType == ObjectType.Obj_Ziggurat;
		}

		//---------------------------------------------------------------------
		public static bool IsGnomeSmuggler (ObjectType objType)
		{
			// Matches Obj_GnomeSmuggler, which IsObstacle also includes.
			return objType == ObjectType.Obj_GnomeSmuggler;
		}

		//---------------------------------------------------------------------
		public static ObjectType GetUpgradeType (ObjectType type)
		{
			// Every farm variant, Obj_Farm01 included, returns Obj_Farm01, so farms never step to
			// a higher numbered farm here.
			if (IsFarm (type)) {
				return ObjectType.Obj_Farm01;
			}
			// Only house, fireman, wizard, production and humorist types continue; obstacles,
			// resources, goal objects and everything else return Obj_None.
			if (!IsHouse (type) && !IsFiremanHouse (type) && !IsWizardHouse (type) && !IsProductionBuilding (type) &&
				!IsHumoristHouse (type))
				return ObjectType.Obj_None;
				
			// Works on the member name. Obj_House01 gives "Obj_House01", split into base
			// "Obj_House" and level "01".
			string str = type.ToString ();
			// Takes the last two characters as the level, so the method expects names that end in
			// a two-digit number.
			string strNumber = str.Substring (str.Length - 2, 2);
			string strBase = str.Substring (0, str.Length - 2);
			int number = 0;
			// A name whose last two characters are not digits yields Obj_None instead of a guessed
			// successor.
			if (!int.TryParse (strNumber, out number)) {
				return ObjectType.Obj_None;
			}
			ObjectType nextObjectType = ObjectType.Obj_None;
			// Level 1 becomes 2, and the "D2" format pads it back to "02", so Obj_House01 becomes
			// "Obj_House02".
			number++;
			string strName = strBase + number.ToString ("D2");
			// IsDefined with a string checks for an exact member name. At the top level, e.g.
			// Obj_Mine03 gives "Obj_Mine04", which is not defined, so the result stays Obj_None.
			if (Enum.IsDefined (typeof(ObjectType), strName))
				nextObjectType = (ObjectType)Enum.Parse (typeof(ObjectType), strName);
			return nextObjectType;
		}

		//---------------------------------------------------------------------
		public static int UpdateObjType (int oldObjType)
		{
			// Returns the stored type code exactly as given, so the same int comes back.
			return oldObjType;
		}

		//---------------------------------------------------------------------
		public static string ObjectTypeToInfoName (ObjectType objType)
		{
			switch (objType) {
			case ObjectType.Obj_BuildingPlace:
				// A building place maps explicitly to an empty key, the same result the default
				// branch gives.
				return string.Empty;
			case ObjectType.Obj_Market:
				return "game_hnt_market";
			case ObjectType.Obj_House01:
				return "game_hnt_build01_upgrade01";
			case ObjectType.Obj_House02:
				return "game_hnt_build01_upgrade02";
			case ObjectType.Obj_House03:
				return "game_hnt_build01_upgrade03";
			case ObjectType.Obj_Elftree01:
				return "game_hnt_build02_upgrade01";
			case ObjectType.Obj_Elftree02:
				return "game_hnt_build02_upgrade02";
			case ObjectType.Obj_Elftree03:
				return "game_hnt_build02_upgrade03";
			case ObjectType.Obj_Gnomebase01:
				return "game_hnt_build03_upgrade01";
			case ObjectType.Obj_Gnomebase02:
				return "game_hnt_build03_upgrade02";
			case ObjectType.Obj_Gnomebase03:
				return "game_hnt_build03_upgrade03";
			case ObjectType.Obj_HumoristHouse01:
				return "game_gnt_build09_upgrade01";
			case ObjectType.Obj_HumoristHouse02:
				return "game_gnt_build09_upgrade02";
			case ObjectType.Obj_HumoristHouse03:
				return "game_gnt_build09_upgrade03";
			case ObjectType.Obj_Mill01:
				return "game_hnt_build04_upgrade01";
			case ObjectType.Obj_Mill02:
				return "game_hnt_build04_upgrade02";
			case ObjectType.Obj_Mill03:
				return "game_hnt_build04_upgrade03";
			case ObjectType.Obj_Sawmill01:
				return "game_hnt_build05_upgrade01";
			case ObjectType.Obj_Sawmill02:
				return "game_hnt_build05_upgrade02";
			case ObjectType.Obj_Sawmill03:
				return "game_hnt_build05_upgrade03";
			case ObjectType.Obj_Quarry01:
				return "game_hnt_build06_upgrade01";
			case ObjectType.Obj_Quarry02:
				return "game_hnt_build06_upgrade02";
			case ObjectType.Obj_Quarry03:
				return "game_hnt_build06_upgrade03";
			case ObjectType.Obj_Mine01:
				return "game_hnt_build07_upgrade01";
			case ObjectType.Obj_Mine02:
				return "game_hnt_build07_upgrade02";
			case ObjectType.Obj_Mine03:
				return "game_hnt_build07_upgrade03";
			case ObjectType.Obj_Farm01:
				// Obj_Farm01 uses the build_area08 key, while Farm02 to Farm04 use version01 to
				// version03. Farm keys are therefore offset by one from the enum numbering.
				return "game_hnt_build_area08";
			case ObjectType.Obj_Farm02:
				return "game_hnt_build08_version01";
			case ObjectType.Obj_Farm03:
				return "game_hnt_build08_version02";
			case ObjectType.Obj_Farm04:
				return "game_hnt_build08_version03";
			case ObjectType.Obj_DeadTree:
				return "game_hnt_goal_object01";
			case ObjectType.Obj_GardenTree:
				return "game_hnt_goal_object02";
			case ObjectType.Obj_Stoneheadge:
				return "game_hnt_goal_object03";
			case ObjectType.Obj_WaterColumn:
				return "game_hnt_goal_object04";
			case ObjectType.Obj_MagicTree:
				return "game_hnt_goal_object05";
			case ObjectType.Obj_Behives:
				return "game_hnt_goal_object06";
			case ObjectType.Obj_FishNet:
				return "game_hnt_goal_object07";
			case ObjectType.Obj_Tower:
				return "game_hnt_goal_object08";
			case ObjectType.Obj_Wharf:
				return "game_hnt_goal_object11";
			case ObjectType.Obj_Portal:
				return "game_hnt_portal";
			case ObjectType.Obj_Altar:
				return "game_hnt_altar";
			case ObjectType.Obst_Waterlily:
				return "game_hnt_obstacle07";
			case ObjectType.Obst_Bees:
				return "game_hnt_obstacle05";
			case ObjectType.Obst_Stone01:
				return "game_hnt_resourceobstacle01_upgrade01";
			case ObjectType.Obst_Stone02:
				return "game_hnt_resourceobstacle01_upgrade02";
			case ObjectType.Obst_Stone03:
				return "game_hnt_resourceobstacle01_upgrade03";
			case ObjectType.Obst_Wood01:
				return "game_hnt_resourceobstacle02_upgrade01";
			case ObjectType.Obst_Wood02:
				return "game_hnt_resourceobstacle02_upgrade02";
			case ObjectType.Obst_Wood03:
				return "game_hnt_resourceobstacle02_upgrade03";
			case ObjectType.Obst_Swamp01:
				return "game_hnt_obstacle01_upgrade01";
			case ObjectType.Obst_Swamp02:
				return "game_hnt_obstacle01_upgrade02";
			case ObjectType.Obst_Swamp03:
				return "game_hnt_obstacle01_upgrade03";
			case ObjectType.Obst_Pit01:
				return "game_hnt_obstacle02_upgrade01";
			case ObjectType.Obst_Pit02:
				return "game_hnt_obstacle02_upgrade02";
			case ObjectType.Obst_Pit03:
				return "game_hnt_obstacle02_upgrade03";
			case ObjectType.Obst_Bridge01:
				return "game_hnt_obstacle01";
			case ObjectType.Obst_Bridge02:
				return "game_hnt_obstacle02";
			case ObjectType.Obst_Bridge03:
				return "game_hnt_obstacle03";
			case ObjectType.Obst_Bridge04:
				return "game_hnt_obstacle04";
			case ObjectType.Res_Food:
				return "game_hnt_resources01";
			case ObjectType.Res_Wood:
				return "game_hnt_resources02";
			case ObjectType.Res_Stone:
				return "game_hnt_resources03";
			case ObjectType.Res_Gem:
				return "game_hnt_resources04";
			case ObjectType.Obj_Statue:
				return "game_hnt_goal_object12";
			case ObjectType.Obj_Cableway:
				return "game_hnt_monorail";
			case ObjectType.Obst_Troll:
				return "game_hnt_obstacle08";
			case ObjectType.Obst_Slepyhead:
				return "game_hnt_obstacle09";
			case ObjectType.Obj_Castle:
				return "game_hnt_goal_object10";
			case ObjectType.NewBuilding:
				// NewBuilding returns "House" rather than a key in the game_hnt_ pattern used by
				// the other cases.
				return "House";
			case ObjectType.Object_Obst_Elfgates01:
				// Both gate members return the same key as Obst_Pit03, so editing that key's text
				// changes what all three show.
				return "game_hnt_obstacle02_upgrade03";
			case ObjectType.Object_Obst_Elfgates02:
				return "game_hnt_obstacle02_upgrade03";
			case ObjectType.Obj_Ship:
				// Obj_Ship returns the same key as Obj_WaterColumn.
				return "game_hnt_goal_object04";
			case ObjectType.Object_Obj_Griffonnest:
				return "game_hnt_obstacle06";
			case ObjectType.Item_MagicBerry:
				return "game_hnt_Item_MagicBerry";
			case ObjectType.Item_ArcherStand:
				return "game_hnt_Item_ArcherStand";
			case ObjectType.Item_PaperWithNotes:
				return "game_hnt_Item_PaperWithNotes";
			case ObjectType.Item_MagicMushroom:
				return "game_hnt_Item_MagicMushroom";
			case ObjectType.Obj_OldMine:
				return "game_hnt_Obj_Old_Mine";
			case ObjectType.Obj_Magical_Tree:
				return "game_hnt_Item_Magical_Tree";
			case ObjectType.Obj_Ziggurat:
				return "game_hnt_Obj_Ziggurat";
			case ObjectType.Obj_GnomeSmuggler:
				return "game_hnt_obstacle_Gnome_Smuggler";
			// Types without a case, such as Obst_Fern01, the gremlin and chest members, and
			// Obj_None, fall here and get an empty key.
			default:
				return string.Empty;
			}
		}

		//---------------------------------------------------------------------
		public static string TaskToString (int task)
		{
			// Casts the int straight to TaskType without a range check. A number that names no
			// member matches no case and yields string.Empty.
			return TaskToString ((TaskType)task);
		}

		//---------------------------------------------------------------------
		public static string TaskToString (TaskType task)
		{
			switch (task) {
			case TaskType.gather_food:
				return "goal_txt_goal01";
			case TaskType.gather_wood:
				return "goal_txt_goal02";
			case TaskType.gather_stone:
				return "goal_txt_goal03";
			case TaskType.gather_gem:
				return "goal_txt_goal04";
			case TaskType.build_worker_house01:
				return "goal_txt_goal05";
			case TaskType.build_worker_house02:
				return "goal_txt_goal06";
			case TaskType.build_worker_house03:
				return "goal_txt_goal07";
			case TaskType.build_wizard_house01:
				return "goal_txt_goal08";
			case TaskType.build_wizard_house02:
				return "goal_txt_goal09";
			case TaskType.build_wizard_house03:
				return "goal_txt_goal10";
			case TaskType.build_fireman_house01:
				return "goal_txt_goal11";
			case TaskType.build_fireman_house02:
				return "goal_txt_goal12";
			case TaskType.build_fireman_house03:
				return "goal_txt_goal13";
			case TaskType.build_mill01:
				return "goal_txt_goal14";
			case TaskType.build_mill02:
				return "goal_txt_goal15";
			case TaskType.build_mill03:
				return "goal_txt_goal16";
			case TaskType.build_sawmill01:
				return "goal_txt_goal17";
			case TaskType.build_sawmill02:
				return "goal_txt_goal18";
			case TaskType.build_sawmill03:
				return "goal_txt_goal19";
			case TaskType.build_quarry01:
				return "goal_txt_goal20";
			case TaskType.build_quarry02:
				return "goal_txt_goal21";
			case TaskType.build_quarry03:
				return "goal_txt_goal22";
			case TaskType.build_mine01:
				return "goal_txt_goal23";
			case TaskType.build_mine02:
				return "goal_txt_goal24";
			case TaskType.build_mine03:
				return "goal_txt_goal25";
			case TaskType.remove_stone:
				return "goal_txt_goal26";
			case TaskType.remove_wood:
				return "goal_txt_goal27";
			case TaskType.remove_swamp:
				return "goal_txt_goal28";
			case TaskType.remove_pit:
				return "goal_txt_goal29";
			case TaskType.build_bridge:
				return "goal_txt_goal30";
			case TaskType.move_big_stone:
				return "goal_txt_goal31";
			case TaskType.restore_beehive:
				return "goal_txt_goal33";
			case TaskType.enable_portal:
				return "goal_txt_goal34";
			case TaskType.restore_wharf:
				return "goal_txt_goal35";
			case TaskType.feed_fire:
				return "goal_txt_goal36";
			case TaskType.plant_tree:
				return "goal_txt_goal37";
			case TaskType.plant_tree01:
				return "goal_txt_goal38";
			case TaskType.plant_tree02:
				return "goal_txt_goal39";
			case TaskType.plant_tree03:
				return "goal_txt_goal40";
			case TaskType.plant_tree04:
				return "goal_txt_goal41";
			case TaskType.plant_tree05:
				return "goal_txt_goal42";
			case TaskType.plant_tree06:
				return "goal_txt_goal43";
			case TaskType.plant_tree07:
				return "goal_txt_goal44";
			case TaskType.restore_tree:
				return "goal_txt_goal45";
			case TaskType.plant_waterlily:
				return "goal_txt_goal46";
			case TaskType.build_megalith:
				return "goal_txt_goal47";
			case TaskType.restore_farm:
				return "goal_txt_goal48";
			case TaskType.restore_elfbridge:
				return "goal_txt_goal49";
			case TaskType.restore_net:
				return "goal_txt_goal50";
			case TaskType.restore_lotus:
				return "goal_txt_goal51";
			case TaskType.restore_altar:
				return "goal_txt_goal52";
			case TaskType.plant_big_tree:
				return "goal_txt_goal53";
			case TaskType.restore_well:
				return "goal_txt_goal54";
			case TaskType.remove_dragon:
				return "goal_txt_goal55";
			case TaskType.restore_mosterer_repeller:
				return "goal_txt_goal56";
			case TaskType.build_tavern:
				return "goal_txt_goal57";
			case TaskType.build_cableway:
				return "goal_txt_goal58";
			case TaskType.remove_pirate:
				return "goal_txt_goal59";
			case TaskType.restore_castle:
				return "goal_txt_goal60";
			case TaskType.build_fairy_house01:
				return "goal_txt_goal61";
			case TaskType.build_fairy_house02:
				return "goal_txt_goal62";
			case TaskType.build_fairy_house03:
				return "goal_txt_goal63";
			case TaskType.kick_dragon:
				return "goal_txt_goal65";
			case TaskType.build_griffin_nest:
				return "goal_txt_goal66";
			case TaskType.load_ship:
				return "goal_txt_goal67";
			case TaskType.open_elf_gate:
				return "goal_txt_goal68";
			case TaskType.restore_old_mine:
				return "goal_txt_goal69";
			case TaskType.remove_weed:
				return "goal_txt_goal70";
			case TaskType.plant_magical_tree:
				return "goal_txt_goal71";
			case TaskType.build_ziggurat:
				return "goal_txt_goal72";
			case TaskType.take_magic_berry:
				return "goal_txt_goal100";
			case TaskType.take_archer_stand:
				return "goal_txt_goal101";
			case TaskType.take_paper_with_notes:
				return "goal_txt_goal102";
			case TaskType.take_magic_mushroom:
				return "goal_txt_goal103";
			case TaskType.remove_gnome_smuggler:
				return "goal_txt_goal104";
			case TaskType.make_reserve_for_the_dragon:
				return "goal_txt_goal105";
						
			}
			// The switch has no default, so every unlisted task and any undefined cast value
			// reaches this empty return.
			return string.Empty;
		}

		//---------------------------------------------------------------------
		public static void GetTrophieStrings (int type, out string title, out string body)
		{
			// Casts the int to AchievementType without validation. Unknown numbers end up with
			// both outputs empty.
			GetTrophieStrings ((AchievementType)type, out  title, out  body);
		}

		//---------------------------------------------------------------------
		public static void GetTrophieStrings (AchievementType type, out string title, out string body)
		{
			// C# requires both out parameters to be assigned before returning, and presetting them
			// also means an unmatched type returns an empty title and body.
			title = string.Empty;
			body = string.Empty;
            switch (type)
            {
                // Each case assigns a title and body key pair that share the same index, here 1,
                // running up to 20 for DwarfSmuggler.
                case AchievementType.Expert5:
                    title = "achievements_1_name";
                    body = "achievements_1_description";
                    break;
                case AchievementType.Expert13:
                    title = "achievements_2_name";
                    body = "achievements_2_description";
                    break;
                case AchievementType.Expert25:
                    title = "achievements_3_name";
                    body = "achievements_3_description";
                    break;
                case AchievementType.Expert38:
                    title = "achievements_4_name";
                    body = "achievements_4_description";
                    break;
                case AchievementType.Expert50:
                    title = "achievements_5_name";
                    body = "achievements_5_description";
                    break;
                case AchievementType.HumensLands:
                    title = "achievements_6_name";
                    body = "achievements_6_description";
                    break;
                case AchievementType.MagicForest:
                    title = "achievements_7_name";
                    body = "achievements_7_description";
                    break;
                case AchievementType.GnomesLands:
                    title = "achievements_8_name";
                    body = "achievements_8_description";
                    break;
                case AchievementType.ElfsLands:
                    title = "achievements_9_name";
                    body = "achievements_9_description";
                    break;
                case AchievementType.DistantRegions:
                    title = "achievements_10_name";
                    body = "achievements_10_description";
                    break;
                case AchievementType.ArchersStand:
                    title = "achievements_11_name";
                    body = "achievements_11_description";
                    break;
                case AchievementType.MagicBerry:
                    title = "achievements_12_name";
                    body = "achievements_12_description";
                    break;
                case AchievementType.MagicMushrooms:
                    title = "achievements_13_name";
                    body = "achievements_13_description";
                    break;
                case AchievementType.OldMine:
                    title = "achievements_14_name";
                    body = "achievements_14_description";
                    break;
                case AchievementType.DragonReserve:
                    title = "achievements_15_name";
                    body = "achievements_15_description";
                    break;
                case AchievementType.MagicTree:
                    title = "achievements_16_name";
                    body = "achievements_16_description";
                    break;
                case AchievementType.PaperWithNotes:
                    title = "achievements_17_name";
                    body = "achievements_17_description";
                    break;
                case AchievementType.Weed:
                    title = "achievements_18_name";
                    body = "achievements_18_description";
                    break;
                case AchievementType.DwarfsSquad:
                    title = "achievements_19_name";
                    body = "achievements_19_description";
                    break;
                case AchievementType.DwarfSmuggler:
                    title = "achievements_20_name";
                    body = "achievements_20_description";
                    break;
			default:
				break;
			}
		}
	}
}
