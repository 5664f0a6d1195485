/*
 * A settings window for choosing classic or easy mode. Outside the Game_temp scene, a flag click
 * applies the mode to the player at once. Inside that scene, the choice is only held in
 * CurrentMode until OK. OK with a changed mode in that scene asks for confirmation; Yes changes
 * the mode, restarts the current level and returns to the game. In every other case, OK goes back
 * to SettingsPanel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace TimeManagerEngine
{
	public class ModePanel : wqWindowCustomClip
	{
		public GameObject ClassicModeCheckIcon;
		public GameObject EasyModeCheckIcon;
		public MeshRenderer ClassicModeRenderer;
		public MeshRenderer EasyModeCheckRenderer;

		private GameMode CurrentMode;

		public GameGUIManager UIManager;

		private const string GAMESCENE = "Game_temp";

		protected override void OnStartShow()
		{
			base.OnStartShow();

			// Tick icons and renderers are set as opposite pairs to match the mode in effect.
			if (Player.Instance.SelectedGameMode == GameMode.classicMode)
			{
				ClassicModeCheckIcon.SetActive(true);
				EasyModeCheckIcon.SetActive(false);
				ClassicModeRenderer.enabled = false;
				EasyModeCheckRenderer.enabled = true;
			}
			else
			{
				ClassicModeCheckIcon.SetActive(false);
				EasyModeCheckIcon.SetActive(true);
				ClassicModeRenderer.enabled = true;
				EasyModeCheckRenderer.enabled = false;
			}
			// Starting from the saved mode means OK with no change returns straight to
			// SettingsPanel.
			CurrentMode = Player.Instance.SelectedGameMode;
		}

		public void OnBtnOkClick()
		{
			if (SceneManager.GetActiveScene().name != GAMESCENE || CurrentMode == Player.Instance.SelectedGameMode)
			{
				wqSingleWindowManager.Instance.wndManager.ChangeWndTo("SettingsPanel", true, true, true);

			}
			else
			{
				print(Player.Instance.SelectedGameMode + "    " + CurrentMode);
				// Changing mode mid-level restarts the level, so it is confirmed first; the
				// analytics event name ends with the current level number.
				GUIPanelsParams.OnConfirmYes = delegate
				{
					Player.Instance.ChangeGameMode(CurrentMode);
					AnalyticsEvents.SendEvent(AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel);
					LevelDataManager.Instance.RestartLevel();
					GameGUIManager.Instance.windowManager.HideWnd(this, true, false);
					GameGUIManager.Instance.MoveToGame(true);
				};
				GUIPanelsParams.OnConfirmNo = delegate
				{
					UIManager.windowManager.ChangeWndTo("SettingsPanel", true, true, true);
				};
				GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("gamemode_confirmTitle");
				GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("gamemode_confirmBody");
				UIManager.windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
			}
		}

		public void OnFlagClassicClick()
		{
			if (SceneManager.GetActiveScene().name != GAMESCENE)
			{
				Player.Instance.ChangeGameMode(GameMode.classicMode);
			}
			else
			{
				// Inside the game scene the mode is not applied yet; OnBtnOkClick decides what
				// happens.
				CurrentMode = GameMode.classicMode;
			}
			ClassicModeCheckIcon.SetActive(true);
			EasyModeCheckIcon.SetActive(false);
			ClassicModeRenderer.enabled = false;
			EasyModeCheckRenderer.enabled = true;
		}

		public void OnFlagEasyClick()
		{
			if (SceneManager.GetActiveScene().name != GAMESCENE)
			{
				Player.Instance.ChangeGameMode(GameMode.easyMode);
			}
			else
			{
				CurrentMode = GameMode.easyMode;
			}

			ClassicModeCheckIcon.SetActive(false);
			EasyModeCheckIcon.SetActive(true);
			ClassicModeRenderer.enabled = true;
			EasyModeCheckRenderer.enabled = false;
		}
	}
}
