/*
 * Start-of-level window, filled each time it is enabled. It shows the title and intro text for the
 * current classic or bonus level, the land name and picture for the level background, and the task
 * list from TaskManager. Normal tasks go into consecutive rows, each with a spare text mesh that
 * is swapped in when the main one lays out too tall. An extra task goes into its own slot instead.
 * OK hides the window and shows the game panel.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class StartPanel : wqWindowCustomClip
	{
		public tk2dTextMesh textTitle;
		public tk2dTextMesh startLevelText;

		public tk2dSpriteCollectionData startPicturesAtlas;
		public tk2dBaseSprite startPictureSprite;

		public tk2dTextMesh[] tasks;
		public tk2dTextMesh[] SpareTasks;
		public TaskGrid TaskGridRef;
		public GameObject ExtraTaskParent;
		public tk2dTextMesh ExtraTask;
		public GameObject ExtraTaskIcon;

		public tk2dTextMesh LandName;
		private int i;
		/// <summary>
		/// Height difference, in text mesh units, above which the spare task mesh replaces the main
		/// one.
		/// </summary>
		private int _epsilon = 20;

		private void OnEnable()
		{
			if (Player.I.SelectedLevelsMode == LevelsModeEnum.classicLevels)
			{
				textTitle.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevel);
				// The level number is padded to two digits, so level 7 reads key
				// start_txt_level07.
				startLevelText.text = LocalizationManager.GetLocalizedString("start_txt_level" + Player.Instance.CurrentLevel.ToString("00"));
			}
			else
			{
				// Bonus levels show as index plus 50 in the title, e.g. bonus 3 as 53, while their
				// intro key uses the bonus index, as in start_txt_levelBonus03.
				textTitle.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevelBonus + 50);
				startLevelText.text = LocalizationManager.GetLocalizedString("start_txt_levelBonus" + Player.Instance.CurrentLevelBonus.ToString("00"));
			}
			LandName.text = LocalizationManager.GetLocalizedString("LandName_" + wqLocalSingletonBehaviour<LevelDataManager>.Instance.GetLevelData().BackgroundID).ToString();
			textTitle.Commit();
			startLevelText.Commit();

			// load pict
			string currentPictName = "sp_world" + wqLocalSingletonBehaviour<LevelDataManager>.Instance.GetLevelData().BackgroundID.ToString("00");
			// The picture name uses the same two-digit rule, e.g. background 4 gives sp_world04.
			startPictureSprite.SetSprite(startPicturesAtlas, currentPictName);

			// -----
			// task list
			// -----
			for (i = 0; i < wqLocalSingletonBehaviour<TaskManager>.Instance.taskType.Length; i++)
			{
				// Rows are hidden first; only those that receive a normal task are turned back on
				// below.
				tasks[i].gameObject.transform.parent.gameObject.SetActive(false);
			}
			// counter is the next free row. It advances only for normal tasks, so NONE entries and
			// extra tasks leave no gaps.
			int counter = 0;
			int j = 0;
			for (; j < wqLocalSingletonBehaviour<TaskManager>.Instance.taskType.Length; j++)
			{
				if (wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[j] != (int)TaskType.NONE)
				{
					tasks[counter].text = "^cFFFF" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[j])) + "^cdf9f (" + wqLocalSingletonBehaviour<TaskManager>.Instance.taskAmount[j] + ")";
					tasks[counter].Commit();
					SpareTasks[counter].text = tasks[counter].text;
					SpareTasks[counter].Commit();
					// If the main mesh's estimated height exceeds the spare's by more than
					// _epsilon, e.g. 60 against 30, the spare is shown and the main one hidden.
					if (tasks[counter].GetEstimatedMeshBoundsForString(tasks[counter].text).size.y - SpareTasks[counter].GetEstimatedMeshBoundsForString(SpareTasks[counter].text).size.y > _epsilon)
                    {
						SpareTasks[counter].GetComponent<MeshRenderer>().enabled = true;
						tasks[counter].GetComponent<MeshRenderer>().enabled = false;
                    }

					if (TaskManager.IsExtraTask(wqLocalSingletonBehaviour<TaskManager>.Instance.taskType[j]))
					{
						// An extra task is also written into tasks[counter], but that row stays
						// hidden and counter does not move, so the next normal task reuses the
						// row.
						ExtraTaskParent.SetActive(true);
                        ExtraTask.text = tasks[counter].text;
                        float width = ExtraTask.GetEstimatedMeshBoundsForString(ExtraTask.text).size.x;
                        // Moves the icon 15 units left of the text's left edge, assuming centred
                        // text; for example, width 200 gives x -115.
                        ExtraTaskIcon.transform.localPosition = new Vector3(-0.5f * width - 15, ExtraTaskIcon.transform.localPosition.y, ExtraTaskIcon.transform.localPosition.z);
					}
					else {
						tasks[counter].gameObject.transform.parent.gameObject.SetActive(true);
						counter++;
					}
				}
			}
			print("Text Mesh");
			print(textTitle.NumDrawnCharacters());
			print(textTitle.NumTotalCharacters());
			print(textTitle.wordWrapWidth);
			print(textTitle.FormattedText);
			for(int n = 0; n < 6; n++)
			{
				print(tasks[n].GetEstimatedMeshBoundsForString(tasks[n].text).size);
			}
		}

		/// <summary>
		/// Hides this window through the GUI manager, then shows the game panel.
		/// </summary>
		public void OnButtonOk_Click()  
		{
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.ShowGamePanel();
		}
	}
}
