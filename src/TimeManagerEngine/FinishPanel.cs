/*
 * Shows the end-of-level results window. OnStartShow runs first: it sets the title from the star
 * count, lays out the earned trophies, writes the level number and saves level data. OnFinishShow
 * then hides the in-game HUD and reveals the stars one at a time. The two buttons hand control
 * back to GameGUIManager and LevelDataManager, either to go on to the next level or to restart
 * this one.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class FinishPanel : wqWindowCustomClip
	{
		public GameObject buttonGroupNormal;
		public GameObject buttonGroupExpert;
		public GameObject trophiesGroup;

		public GameObject[] stars;
		public GameObject[] starsTrophies;
		public AchievementElement[] trophies;
		public tk2dTextMesh TextTitle;

		public tk2dTextMesh LevelNumber;

		private int i;
		private int counter;
		private float trophiesOffsetX = 160;
		private Vector3 pos = Vector3.zero;
		private string _header = "finish_txt_header";
		private bool _blockNextLevel;

		public GameObject StarsGroup;
		public GameObject StarsGroupTrophies;
		public GameObject Line;

		protected override void OnStartShow()
		{
			base.OnStartShow();
			// Cleared on every show, so each new appearance of the panel accepts exactly one
			// Continue press.
			_blockNextLevel = false;

			// The header key ends in the star count, clamped to at least 1. With 0 stars the key
			// is "finish_txt_header1", the same as with 1 star.
			TextTitle.text = LocalizationManager.GetLocalizedString(_header + Mathf.Max(1, Player.Instance.currStarsAmount));
			SetTitleText();

			// The first slot's absolute x becomes the unit for recentring below. If that slot sits
			// at x = -160, the offset is 160.
			trophiesOffsetX = Mathf.Abs(trophies[0].transform.localPosition.x);

			// set up trophies
			counter = 0;
			for (i = 0; i < trophies.Length; i++)
			{
				// Earned achievements beyond the number of slots get no slot and are not shown.
				// Unused slots are hidden.
				if (i < AchievementManager.I.earnedList.Count)
				{
					trophies[i].Init(AchievementManager.I.earnedList[i]);
					trophies[i].gameObject.SetActive(true);
					counter++;
				}
				else trophies[i].gameObject.SetActive(false);
			}

			pos = trophiesGroup.transform.localPosition;
			// With the 160 offset, one trophy moves the group right by 160 and two trophies move
			// it by 80. Three or more leave the group where it is.
			if (counter == 1)
			{
				pos.x += trophiesOffsetX;
			}
			else if (counter == 2)
			{
				pos.x += trophiesOffsetX / 2;
			}
			else if (counter == 0)
			{
				// With no trophies, the trophy row and its star variant are hidden and the plain
				// star group and divider are used instead.
				trophiesGroup.SetActive(false);
				StarsGroupTrophies.SetActive(false);
				StarsGroup.SetActive(true);
				Line.SetActive(false);
			}

			trophiesGroup.transform.localPosition = pos;

			if (Player.I.SelectedLevelsMode == LevelsModeEnum.classicLevels)
			{
				LevelNumber.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevel);
			}
			else
			{
				// Bonus levels are shown offset by 50, so bonus level 3 displays as 53.
				LevelNumber.text = string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), Player.Instance.CurrentLevelBonus + 50);
			}

			Player.I.SaveLevelData();
		}

		protected override void OnFinishShow()
		{
			base.OnFinishShow();

			GameGUIManager.Instance.HideGameGUI();

			StartCoroutine(IE_ShowStars());
		}

		public void OnButtonContinue_Click()
		{
			// Stops a repeated tap from calling NextLevel more than once while the window is
			// hiding.
			if (!_blockNextLevel)
			{
				GameGUIManager.Instance.windowManager.HideWnd(this);
				GameGUIManager.Instance.MoveToGame(false);
				LevelDataManager.Instance.NextLevel();
				_blockNextLevel = true;
			}
		}

		public void OnButtonRestart_Click()
		{
			AnalyticsEvents.SendEvent(AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel);

			GameGUIManager.Instance.windowManager.HideWnd(this);
			GameGUIManager.Instance.MoveToGame();
			LevelDataManager.Instance.RestartLevel();
		}

		private IEnumerator IE_ShowStars()
		{
			// Both stars and starsTrophies need at least currStarsAmount entries. Each star
			// appears 0.2 s after the previous one, so 3 stars take 0.6 s.
			for (i = 0; i < Player.Instance.currStarsAmount; i++)
			{
				yield return new WaitForSeconds(0.2f);
				stars[i].SetActive(true);
				starsTrophies[i].SetActive(true);
			}
		}

		private void SetTitleText()
		{
			switch (Player.Instance.currStarsAmount)
			{
				case 3:
					break;
				case 2:
					break;
				default:
					break;
			}
		}
	}
}
