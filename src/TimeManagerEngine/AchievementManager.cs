/*
 * Awards achievements during a level by listening to the task manager, and queues each new one for
 * a panel that shows them one at a time. DoAwake subscribes to player, game-logic and task events
 * only when trophies are enabled in ProjectSettings; DoDestroy removes the same handlers under the
 * same check. A task-changed event grants task achievements for every met task, and the
 * tasks-completed event grants star-count and level achievements. EarnAchievement records each one
 * in the player's data once and then saves.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class AchievementManager : wqLocalSingletonBehaviour<AchievementManager>
    {
        public GameAchievementPanel panel;

        /// <summary>
        /// Achievements waiting to be shown, oldest first. Update takes one off per frame while the
        /// panel is idle.
        /// </summary>
        List<AchievementType> showList = new List<AchievementType>();
        [HideInInspector]
        public List<AchievementType> earnedList = new List<AchievementType>();


        // LOCAl
        int i;
        int j;
        int n;
        /// <summary>
        /// counter holds the number of three-star levels found by Handleevent_tasksCompleted.
        /// </summary>
        int counter;
        int counter2;

        // INIT
        public override void DoAwake()
        {
            // DoDestroy reads the trophy setting again, and the handlers are removed only if both
            // checks agree.
            if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
            {
                Player.I.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;

                wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated += Handleevent_afterObjectCreated;
                wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed += Handleevent_beforeObjectDestroyed;

                wqLocalSingletonBehaviour<TaskManager>.I.event_taskChanged += Handleevent_taskChanged;
                wqLocalSingletonBehaviour<TaskManager>.I.event_tasksCompleted += Handleevent_tasksCompleted;
            }
        }

        // DESTROY
        public override void DoDestroy()
        {
            if (wqGlobalSingletonBehaviour<ProjectSettings>.I.isTrophiesEnabled)
            {
                Player.I.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;

                // Each local manager is touched only when its Inited flag is set; the player is
                // unsubscribed unconditionally.
                if (wqLocalSingletonBehaviour<GameLogicManager>.Inited)
                {
                    wqLocalSingletonBehaviour<GameLogicManager>.I.event_afterObjectCreated -= Handleevent_afterObjectCreated;
                    wqLocalSingletonBehaviour<GameLogicManager>.I.event_beforeObjectDestroyed -= Handleevent_beforeObjectDestroyed;
                }

                if (wqLocalSingletonBehaviour<TaskManager>.Inited)
                {
                    wqLocalSingletonBehaviour<TaskManager>.I.event_taskChanged -= Handleevent_taskChanged;
                    wqLocalSingletonBehaviour<TaskManager>.I.event_tasksCompleted -= Handleevent_tasksCompleted;
                }
            }
            base.DoDestroy();
        }

        // UPDATE
        void Update()
        {
            // Waits for the panel's IsAnimate to clear, so two achievements earned on the same
            // frame show one after the other.
            if (showList.Count > 0 && panel.IsAnimate == false)
            {
                panel.Show(showList[0]);
                showList.RemoveAt(0);
            }
        }

        // EARN
        void EarnAchievement(AchievementType type)
        {
            // A value below 1 means the achievement is not yet earned. Setting it to 1 makes later
            // calls for the same type skip queueing, though Save runs on every call.
            if (Player.I.achievements[(int)type] < 1)
            {
                Player.I.achievements[(int)type] = 1;
                showList.Add(type);
                earnedList.Add(type);
            }
            Player.I.Save();
        }

        // EVENTS
        void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
        {}
        void Handleevent_afterObjectCreated(BaseObject obj)
        {}
        void Handleevent_beforeObjectDestroyed(BaseObject obj)
        {}


        void Handleevent_taskChanged()
        {
            print("Handleevent__taskChanged()");

            // The three task arrays are read at the same index, and the loop runs over taskType's
            // length. A task counts as met when its have amount reaches its required amount, e.g.
            // 5 of 5. Each met task's type code is matched to its achievement, some only on a
            // given level. Met tasks match again on every later event, and EarnAchievement ignores
            // the repeats.
            for (i = 0; i < wqLocalSingletonBehaviour<TaskManager>.I.taskType.Length; i++)
            {
                if (wqLocalSingletonBehaviour<TaskManager>.I.taskAmount[i] <= wqLocalSingletonBehaviour<TaskManager>.I.taskHaveAmount[i])
                {
                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.take_archer_stand)
                        EarnAchievement(AchievementType.ArchersStand);

                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.take_magic_berry && Player.I.CurrentLevel == 19)
                        EarnAchievement(AchievementType.MagicBerry);

                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.take_magic_mushroom)
                        EarnAchievement(AchievementType.MagicMushrooms);

                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.restore_old_mine)
                        EarnAchievement(AchievementType.OldMine);

                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.make_reserve_for_the_dragon)
                        EarnAchievement(AchievementType.DragonReserve);

                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.plant_magical_tree)
                        EarnAchievement(AchievementType.MagicTree);

                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.take_paper_with_notes)
                        EarnAchievement(AchievementType.PaperWithNotes);

                    if (wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.remove_weed)
                        EarnAchievement(AchievementType.Weed);

                    if (Player.I.CurrentLevel == 28 &&
                        wqLocalSingletonBehaviour<TaskManager>.I.taskType[i] == (int)TaskType.gather_gem)
                        EarnAchievement(AchievementType.DwarfsSquad);
                }
            }
        }
        void Handleevent_tasksCompleted()
        {
            print("Handleevent_tasksCompleted()");


            // Counts levels with at least three stored stars. Levels are 1-based, so the current
            // one is at CurrentLevel - 1. It is counted as well when its stored stars are below 3
            // but this run has 3, so it is never counted twice. E.g. four stored three-star levels
            // plus a new three-star run give 5, which earns Expert5.
            counter = 0;
            for (n = 0; n < Player.I.levelStars.Length; n++)
                if (Player.I.levelStars[n] >= 3)
                    counter++;

            if (Player.I.levelStars[Player.I.CurrentLevel - 1] < 3 &&
                Player.I.currStarsAmount >= 3)
                counter++;
            // Thresholds are checked independently, so reaching 13 also tries Expert5;
            // EarnAchievement skips any already earned.
            if (counter >= 5) EarnAchievement(AchievementType.Expert5);
            if( counter >= 13) EarnAchievement(AchievementType.Expert13);
            if( counter >= 25) EarnAchievement(AchievementType.Expert25);
            if( counter >= 38) EarnAchievement(AchievementType.Expert38);
            if(counter >= 50) EarnAchievement(AchievementType.Expert50);


            // Finishing these levels awards a region achievement based only on the level number.
            // DragonReserve can also come from a task in Handleevent_taskChanged, and the earned
            // check keeps it single.
            switch (Player.I.CurrentLevel)
            {
                case 25:
                    EarnAchievement(AchievementType.DragonReserve);
                    break;
                case 13:
                    EarnAchievement(AchievementType.HumensLands);
                    break;
                case 19:
                    EarnAchievement(AchievementType.MagicForest);
                    break;
                case 30:
                    EarnAchievement(AchievementType.GnomesLands);
                    break;
                case 40:
                    EarnAchievement(AchievementType.ElfsLands);
                    break;
                case 43:
                    EarnAchievement(AchievementType.DwarfSmuggler);
                    break;
                case 48:
                    EarnAchievement(AchievementType.DistantRegions);
                    break;
                    
                    
            }
        }

       

    }
}
