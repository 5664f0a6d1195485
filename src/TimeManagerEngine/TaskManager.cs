/*
 * The level's tasks: their codes (TaskType values), the amounts they need and have, and the three
 * star times. Progress comes from the actions GameLogicManager completes; when every task but the
 * extra ones is met, event_tasksCompleted fires once.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class TaskManager : wqLocalSingletonBehaviour<TaskManager>
	{
		/// <summary>
		/// Parallel arrays, one slot per task at the same index; LoadTasks replaces all three with
		/// the same length.
		/// </summary>
		public int[] taskType = new int[0];
		public int[] taskAmount = new int[0];
		public int[] taskHaveAmount = new int[0];
		/// <summary>
		/// Hold the star times passed to LoadTasks: 01 holds star1Time and 03 holds star3Time, the
		/// reverse of the parameter order.
		/// </summary>
		public float endCodtitionAmount01;
		public float endCodtitionAmount02;
		public float endCodtitionAmount03;

		public event Action event_taskChanged;
		public event Action event_tasksCompleted;

		/// <summary>
		/// Set once the required tasks are met; only LoadTasks clears it, so event_tasksCompleted
		/// fires at most once per load.
		/// </summary>
		bool completed;

		/// <summary>Item tasks (taking berries, stands, papers, mushrooms, ...) are extra: the level ends without them.</summary>
		public static bool IsExtraTask (int taskCode)
		{
			// Relies on TaskType's order: every code from take_magic_berry onward counts as extra.
			return taskCode >= (int)TaskType.take_magic_berry;
		}

		public void LoadTasks (List<LevelData.LDTask> tasks, float star3Time, float star2Time, float star1Time)
		{
			taskType = tasks.ConvertAll(a => a.type).ToArray();
			taskAmount = tasks.ConvertAll(a => a.amount).ToArray();
			// Progress starts at zero for each task.
			taskHaveAmount = new int[tasks.Count];
			endCodtitionAmount03 = star3Time;
			endCodtitionAmount02 = star2Time;
			endCodtitionAmount01 = star1Time;
			completed = false;
			StartCoroutine(ShowLoadedTasks());
		}

		/// <summary>The panels that show the tasks listen from their Start: they hear of the loaded tasks a frame later.</summary>
		IEnumerator ShowLoadedTasks ()
		{
			yield return null;
			if (event_taskChanged != null)
			{
				event_taskChanged();
			}
		}

		public bool IsTaskMet (int i)
		{
			// Example: amount 3 with 3 had is met; an amount of 0 is met from the start.
			return taskAmount[i] <= taskHaveAmount[i];
		}

		/// <summary>Adds progress to every task with that code.</summary>
		public void AddProgress (TaskType task, int amount)
		{
			bool changed = false;
			for (int i = 0; i < taskType.Length; i++)
			{
				// Amounts of zero or less change nothing and raise no event; every task with this
				// code gets the full amount, so two tasks of one code each gain it.
				if (taskType[i] == (int)task && amount > 0)
				{
					taskHaveAmount[i] += amount;
					changed = true;
				}
			}
			if (!changed)
			{
				return;
			}
			if (event_taskChanged != null)
			{
				event_taskChanged();
			}
			// event_taskChanged fires first, so listeners see the final counts before
			// event_tasksCompleted.
			CheckCompleted();
		}

		void CheckCompleted ()
		{
			if (completed)
			{
				return;
			}
			for (int i = 0; i < taskType.Length; i++)
			{
				// NONE and extra tasks are skipped. Example: with a mill task and a magic berry
				// task, meeting the mill alone completes the level.
				if (!IsExtraTask(taskType[i]) && taskType[i] != (int)TaskType.NONE && !IsTaskMet(i))
				{
					return;
				}
			}
			completed = true;
			if (event_tasksCompleted != null)
			{
				event_tasksCompleted();
			}
		}

		/// <summary>The task an action on an object of that type serves, NONE for none.</summary>
		public static TaskType TaskFor (ActionType action, ObjectType type)
		{
			// Builds the TaskType member name as a string; a name that TaskType lacks, or an
			// action outside the two groups, gives NONE.
			string name = null;
			if (action == ActionType.Act_Obj_Build || action == ActionType.Act_Obj_Upgrade)
			{
				if (GameConsts.IsHouse(type)) name = "build_worker_house";
				else if (GameConsts.IsWizardHouse(type)) name = "build_wizard_house";
				else if (GameConsts.IsFiremanHouse(type)) name = "build_fireman_house";
				else if (GameConsts.IsHumoristHouse(type)) name = "build_fairy_house";
				else if (GameConsts.IsMill(type)) name = "build_mill";
				else if (GameConsts.IsSawmill(type)) name = "build_sawmill";
				else if (GameConsts.IsQuarry(type)) name = "build_quarry";
				else if (GameConsts.IsMine(type)) name = "build_mine";
				// For the eight house and production kinds, the last two characters of the
				// ObjectType name are appended: a type name ending in 02 gives build_mill02. The
				// later branches run only when none of those eight matched.
				if (name != null)
				{
					var s = type.ToString();
					name += s.Substring(s.Length - 2);
				}
				else if (GameConsts.IsFarm(type)) name = "restore_farm";
				else if (GameConsts.IsDeadTree(type)) name = "restore_tree";
				else if (GameConsts.IsGardenTree(type)) name = "plant_tree";
				else if (GameConsts.IsStoneheadge(type)) name = "build_megalith";
				else if (GameConsts.IsMagicTree(type)) name = "plant_big_tree";
				else if (GameConsts.IsWaterColumn(type)) name = "restore_well";
				else if (GameConsts.IsBeeHives(type)) name = "restore_beehive";
				else if (GameConsts.IsFishNet(type)) name = "restore_net";
				else if (GameConsts.IsWharf(type)) name = "restore_wharf";
				else if (GameConsts.IsPortal(type)) name = "enable_portal";
				else if (GameConsts.IsAltar(type)) name = "restore_altar";
				else if (GameConsts.IsCableway(type)) name = "build_cableway";
				else if (GameConsts.IsCastle(type)) name = "restore_castle";
				else if (GameConsts.IsNewHouse(type)) name = "build_new_house";
				else if (GameConsts.IsObj_Ship(type)) name = "load_ship";
				else if (GameConsts.IsObj_Griffonnest(type)) name = "build_griffin_nest";
				else if (GameConsts.IsOldMine(type)) name = "restore_old_mine";
				else if (GameConsts.IsMagicalTree(type)) name = "plant_magical_tree";
				else if (GameConsts.IsZiggurat(type)) name = "build_ziggurat";
			}
			else if (action == ActionType.Act_Obst_Remove || action == ActionType.Act_Res_Take)
			{
				// Removing obstacles and taking resources share one mapping; the take_ names it
				// gives are extra tasks.
				if (GameConsts.IsObst_Stone(type)) name = "remove_stone";
				else if (GameConsts.IsObst_Wood(type)) name = "remove_wood";
				else if (GameConsts.IsObst_Swamp(type)) name = "remove_swamp";
				else if (GameConsts.IsObst_Pit(type)) name = "remove_pit";
				else if (GameConsts.IsObst_Bridge(type)) name = "build_bridge";
				else if (GameConsts.IsWeed(type)) name = "remove_weed";
				else if (GameConsts.IsObst_Waterlily(type)) name = "plant_waterlily";
				else if (GameConsts.IsObst_Sleepyhead(type)) name = "remove_dragon";
				else if (GameConsts.IsGnomeSmuggler(type)) name = "remove_gnome_smuggler";
				else if (GameConsts.IsObst_Elfgates(type)) name = "open_elf_gate";
				else if (GameConsts.IsTower(type)) name = "restore_mosterer_repeller";
				else if (GameConsts.IsMagicBerry(type)) name = "take_magic_berry";
				else if (GameConsts.IsArcheStand(type)) name = "take_archer_stand";
				else if (GameConsts.IsPaperWithNotes(type)) name = "take_paper_with_notes";
				else if (GameConsts.IsMagicMushroom(type)) name = "take_magic_mushroom";
			}
			TaskType task;
			// Enum.TryParse compares names case-sensitively here, so the built name must match a
			// TaskType member exactly.
			return name != null && Enum.TryParse(name, out task) ? task : TaskType.NONE;
		}
	}
}
