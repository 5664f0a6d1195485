/*
 * Pause window. It chooses which button set to show from the strategy guide setting, resumes play,
 * and opens settings or the strategy guide. Restart, exit-to-map and exit-to-menu each fill
 * GUIPanelsParams with localized texts and yes/no callbacks, then switch to ConfirmPanel. A yes
 * runs the matching action here, and a no comes back to PausePanel. PauseBtn is shown whenever
 * this window is enabled and hidden on continue.
 */
namespace TimeManagerEngine
{
	public class PausePanel : wqWindowCustomClip
	{
		public UnityEngine.GameObject PauseBtn;

		public StrategyGuideController StrategyGuideWindow;
		public UnityEngine.GameObject NormalButtons, CEButtons;

		/// <summary>
		/// The normal and CE button sets are exclusive: exactly one is active, depending on
		/// IsStrategyGuideEnabled.
		/// </summary>
		private void Start() 
		{
			NormalButtons.SetActive(!wqGlobalSingletonBehaviour<ProjectSettings>.I.IsStrategyGuideEnabled);
			CEButtons.SetActive(wqGlobalSingletonBehaviour<ProjectSettings>.I.IsStrategyGuideEnabled);
		}

		/// <summary>
		/// Besides closing the window, resuming sets the game time scale back to 1.
		/// </summary>
		public void OnButtonContinue_Click()
		{
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd(this);
			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1.0f;
			PauseBtn.SetActive(false);
		}

		public void OnButtonRestart_Click()
		{
			GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("pause_txt_header_restart");
			GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("pause_dlg_confirm_restart");
			GUIPanelsParams.OnConfirmYes = OnRestartConfirmYes_Clicked;
			GUIPanelsParams.OnConfirmNo = OnConfirmNo_Clicked;		
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("ConfirmPanel");
		}

		public void OnButtonSettings_Clicked()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("SettingsPanel");
		}

		public void OnButtonMap_Clicked()
		{
			GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("pause_txt_header_exit_to_map");
			GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("pause_dlg_confirm_exit_to_map");
			GUIPanelsParams.OnConfirmYes = OnMapConfirmYes_Clicked;
			GUIPanelsParams.OnConfirmNo = OnConfirmNo_Clicked;		
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("ConfirmPanel");
		}

		public void OnButtonMenu_Clicked()
		{
			GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("pause_txt_header_exit_to_menu");
			GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("pause_dlg_confirm_exit_to_menu");
			GUIPanelsParams.OnConfirmYes = OnMenupConfirmYes_Clicked;
			GUIPanelsParams.OnConfirmNo = OnConfirmNo_Clicked;		
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("ConfirmPanel");
		}

		public void OnButtonStrategyGuide_Clicked()
		{
			// Bonus levels are numbered 50 above their bonus index, e.g. bonus 3 opens the guide
			// for 53, matching the start panel title.
			if (Player.I.SelectedLevelsMode == LevelsModeEnum.classicLevels)
			{
				StrategyGuideWindow.Init (Player.I.CurrentLevel);
			} else {
				StrategyGuideWindow.Init (Player.I.CurrentLevelBonus + 50);
			}
			wqLocalSingletonBehaviour<wqSingleWindowManager>.Instance.wndManager.HideWnd (this);
		}

		public void OnRestartConfirmYes_Clicked()
		{
			// The event name is the restart prefix joined with the current level number.
			AnalyticsEvents.SendEvent (AnalyticsEvents.m_RestartLevel + Player.I.CurrentLevel);
			wqLocalSingletonBehaviour<LevelDataManager>.Instance.RestartLevel();	// request restart
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.MoveToGame(true);
		}

		public void OnMapConfirmYes_Clicked()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.MoveToMetaMap();
		}

		public void OnMenupConfirmYes_Clicked()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this);
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.MoveToMainMenu();
		}

		/// <summary>
		/// Declining any of the three confirmations goes back to this pause window rather than
		/// resuming the game.
		/// </summary>
		public void OnConfirmNo_Clicked()
		{
			wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.ChangeWndTo("PausePanel");
		}

		private void OnEnable()
		{
			PauseBtn.SetActive(true);
		}
	}
}
