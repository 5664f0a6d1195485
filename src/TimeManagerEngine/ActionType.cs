/*
 * Kinds of action a unit does on a map object; Act_None means none.
 */
namespace TimeManagerEngine
{
	public enum ActionType
	{
		Act_None = 0,
		Act_Obj_Build,
		Act_Obj_Upgrade,
		Act_Obj_Work,
		Act_Obj_Demolish,
		Act_Res_Take,
		Act_Res_Product,
		Act_Obst_Remove,
		Act_Obj_SpeedUpProduction
	}
}
