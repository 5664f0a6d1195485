/*
 * Music ids count up from 0, and sound ids count up from 100.
 */
namespace TimeManagerEngine
{
	public enum AudioClipId
	{
		music_main_menu = 0,
		music_comics,
		music_game_01,
		sound_btn_click = 100,
		sound_achievement_earn,
		sound_bonus_ready,
		sound_clocking,
		sound_fireman_horn,
		sound_fireman_water,
		sound_firework,
		sound_mission_completed,
		sound_portal,
		sound_produce_crystal,
		sound_produce_food,
		sound_produce_stone,
		sound_produce_wood,
		sound_task_completed,
		sound_well
	}
}
