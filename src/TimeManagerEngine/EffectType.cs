/*
 * Indexes EffectManager's prefab list, in the order its Start fills it.
 */
namespace TimeManagerEngine
{
	public enum EffectType
	{
		kEffect_LevelFinish = 0,
		kEffect_BuildingEnd,
		kEffect_BuildingLevelUp,
		kEffect_BuildingLoop,
		kEffect_StoneDestruction,
		kEffect_WoodDestruction,
		kEffect_WorkSpark,
		kEffect_FallDownResource,
		kEffect_FlyUpResurces,
		kEffect_ResourceGroup,
		kEffect_FarmGrow,
		kEffect_ItemFly,
		kEffect_Seed,
		kEffect_CommonMagic,
		kEffect_BoostAvailable,
		kEffect_Butterflies
	}
}
