/*
 * Runs the in-game HUD and moves between scenes. Start subscribes FinishLevel to task completion
 * and fades the scene in. FinishLevel records stars and unlocks, freezes game time, waits for
 * effects and opens the finish window. The Move* methods close all windows and fade to black
 * before loading a scene: a restart reloads the current scene directly, and every other path sets
 * Player.NextScene and loads "Loader". The tutorial toggle button follows Player's
 * tutorial-enabled event while this object is enabled.
 */
using System.Collections;
using UnityEngine;
using HistoryDialogs;

namespace TimeManagerEngine
{
	public class GameGUIManager : wqLocalSingletonBehaviour<GameGUIManager>
	{
		public wqWindowManager windowManager;
		[SerializeField]
		private Animation bottomPanelAnim;
		[SerializeField]
		private Animation resourcesPanelAnim;
		[SerializeField]
		private Animation levelPanelAnim;
		[SerializeField]
		private Animation timerPanelAnim;

		[SerializeField]
		private tk2dSprite shadowScene;
		[SerializeField]
		private GameObject uiBlocker;
		[SerializeField]
		private GameObject changeTutorialEnabledButton;
		[SerializeField]
		private tk2dTextMesh changeTutorialEnabledLabel;

		[SerializeField]
		private Collider _pauseBattonCollider;

		public DialogsManager DialogsMng;

		void Start()
		{
			// FinishLevel removes itself from this event, so it handles completion once per scene
			// load.
			TaskManager.Instance.event_tasksCompleted += FinishLevel;
			StartCoroutine(IE_FadeIn());

			DialogsMng.CheckDialog();
		}

		void OnEnable()
		{
			UpdateChangeTutorialButton();

			// Paired with the removal in OnDisable, so the handler is attached only while this
			// object is enabled.
			Player.I.event_tutorial_enabled_changed += UpdateChangeTutorialButton;
		}

		void OnDisable()
		{
			Player.I.event_tutorial_enabled_changed -= UpdateChangeTutorialButton;
		}

		public void OpenStartPanel()
		{
			windowManager.ShowWnd("StartPanel");
		}

		private void UpdateChangeTutorialButton()
		{
			changeTutorialEnabledLabel.text = Player.I.TutorialEnabled ? LocalizationManager.GetLocalizedString("game_btn_disable_tutorial") : LocalizationManager.GetLocalizedString("game_btn_enable_tutorial");

			if (Player.I.SelectedLevelsMode == LevelsModeEnum.classicLevels)
			{
				// The toggle is offered only in classic levels, and only when a tutorial exists
				// for the current level.
				changeTutorialEnabledButton.SetActive(TutorialsManager.I.HasImplementationForLevel(Player.I.CurrentLevel));
			}
			else
			{
				changeTutorialEnabledButton.SetActive(false);
			}
		}

		public void OpenPausePanel()
		{
			windowManager.ShowWnd("PausePanel");

			// Game time is frozen here. Nothing in this class restores it.
			AppTimer.Instance.gameTimeScale = 0f;
		}

		public void OpenFinishPanel()
		{
			windowManager.ShowWnd("FinishPanel");

			AppTimer.Instance.gameTimeScale = 0f;
		}

		public void MoveToGame(bool isRestart = true)
		{
			windowManager.HideAll();
			// Mode 0 means back into gameplay. isRestart chooses between reloading this scene and
			// leaving through the loader.
			StartCoroutine(IE_FadeOut(0, isRestart));
		}

		public void MoveToMetaMap()
		{
			windowManager.HideAll();
			StartCoroutine(IE_FadeOut(1));
		}

		public void MoveToMainMenu()
		{
			windowManager.HideAll();
			StartCoroutine(IE_FadeOut(2));
		}

		public void ShowGamePanel()
		{
			StartCoroutine(IE_ShowingGamePanels());
		}

		public void FinishLevel()
		{
			TaskManager.Instance.event_tasksCompleted -= FinishLevel;

			if (Player.Instance.SelectedLevelsMode == LevelsModeEnum.classicLevels)
			{
				// Levels are 1-based, so index 0 holds level 1. The stored best is kept: a 2-star
				// replay of a 3-star level still stores 3.
				Player.Instance.levelStars[Player.Instance.CurrentLevel - 1] = Mathf.Max(Player.Instance.levelStars[Player.Instance.CurrentLevel - 1],
				                                                                         Player.Instance.currStarsAmount);
				// Finishing level 7 guarantees level 8 is available but never lowers a higher
				// unlock.
				Player.Instance.MaxAvailableLevel = Mathf.Max(Player.Instance.MaxAvailableLevel, Player.Instance.CurrentLevel + 1);
			}
			else
			{
				Player.Instance.levelStarsBonus[Player.Instance.CurrentLevelBonus - 1] = Mathf.Max(Player.Instance.levelStarsBonus[Player.Instance.CurrentLevelBonus - 1],
				                                                                               Player.Instance.currStarsAmount);
				Player.Instance.MaxAvailableLevelBonus = Mathf.Max(Player.Instance.MaxAvailableLevelBonus, Player.Instance.CurrentLevelBonus + 1);
			}
			Player.Instance.Save();

			AudioManager.I.PlaySound(AudioClipId.sound_mission_completed, 3);

			// Time is frozen and the UI is blocked so no further input or gameplay happens during
			// the finish effect. The blocker is not cleared on this path.
			AppTimer.Instance.gameTimeScale = 0f;

			UIBlockerSetActive(true);

			_pauseBattonCollider.enabled = false;
			changeTutorialEnabledButton.SetActive(false);


			StartCoroutine(IE_FinishLevel());
		}

		private IEnumerator IE_ShowingGamePanels()
		{
			bottomPanelAnim.Play("bottom_panel_show");
			resourcesPanelAnim.Play("resource_panel_show");
			levelPanelAnim.Play("resource_panel_show");
			// The timer panel appears only in classic game mode, but HideGameGUI plays the timer
			// hide animation in every mode.
			if (Player.Instance.SelectedGameMode == GameMode.classicMode)
			{
				timerPanelAnim.Play("timer_panel_show");
			}

			UIBlockerSetActive(true);

			// The blocker covers the 0.9 s intro animation, and the start message opens once it
			// ends.
			yield return new WaitForSeconds(0.9f);

			GameGUIManager.Instance.windowManager.ShowWnd("StartMessage");

			UIBlockerSetActive(false);
		}

		public void ShowStartMesage()
		{
			GameGUIManager.Instance.windowManager.ShowWnd("StartMessage");
		}

		public void UIBlockerSetActive(bool val)
		{
			uiBlocker.gameObject.SetActive(val);
		}

		private IEnumerator IE_FinishLevel()
		{
			// Polls every 0.1 s until the effect manager allows the finish sequence.
			while (!EffectManager.I.CanFinishLevel())
			{
				yield return new WaitForSeconds(0.1f);
			}

			EffectBase eff = EffectManager.I.CreateEffect(EffectType.kEffect_LevelFinish, true);
			AudioManager.I.PlaySound(AudioClipId.sound_firework, 1f);

			while (eff.IsPlaying)
				yield return 0;

			OpenFinishPanel();
		}

		private IEnumerator IE_FadeIn()
		{
			Color col = new Color(0, 0, 0, 1);
			shadowScene.color = col;
			shadowScene.gameObject.SetActive(true);

			print(shadowScene.gameObject.name + " - shadowScene.gameObject.name");

			// Alpha falls by 1.5 per second, so the fade-in takes about 0.67 s.
			while (col.a > 0)
			{
				shadowScene.color = col;
				col.a = Mathf.Max(0, col.a - 1.5f * Time.deltaTime);

				yield return 0;
			}

			shadowScene.gameObject.SetActive(false);
		}

		public void HideGameGUI()
		{
			bottomPanelAnim.Play("bottom_panel_hide");
			levelPanelAnim.Play("resource_panel_hide");
			resourcesPanelAnim.Play("resource_panel_hide");
			timerPanelAnim.Play("timer_panel_hide");
		}

		private IEnumerator IE_FadeOut(int mode, bool isRestart = true)
		{
			// The level is read before the fade starts and is used for the final-level check once
			// the fade ends.
			int currLevel = Player.I.CurrentLevel;

			Color col = new Color(0, 0, 0, 0);
			shadowScene.gameObject.SetActive(true);
			// Alpha rises by 2 per second, so the fade-out takes about 0.5 s.
			while (col.a < 1)
			{
				shadowScene.color = col;
				col.a = Mathf.Min(1, col.a + 2f * Time.deltaTime);

				yield return 0;
			}

			if (mode == 0)
			{
				if (isRestart)
				{
					// A restart reloads the current scene directly and skips the loader and the
					// save.
					Application.LoadLevel(Application.loadedLevel);
					yield break;
				}
				else
				{
					// Continuing from classic level 50 goes to the final comic and sets that
					// comic's flag before saving.
					if (!isRestart && currLevel == 50 && Player.Instance.SelectedLevelsMode == LevelsModeEnum.classicLevels)
					{
						Player.I.NextScene = "FinalComics";
						Player.I.comicsShowed[5] = 1;
					}
					else
					{
						Player.I.NextScene = "MetaMap";
					}

					Player.I.Save();
				}
			}
			else if (mode == 1)
			{
				Player.I.NextScene = "MetaMap";
			}
			else
			{
				Player.I.NextScene = "MainMenu";
			}
			// The loader scene reads Player.NextScene, which is mode 1 for the meta map, mode 2 or
			// any other value for the main menu.
			Application.LoadLevel("Loader");
		}

		void OnChangeTutorialEnabledButton_clicked()
		{
			// The confirm window reads its callbacks and text from the static GUIPanelsParams, so
			// they are set before the window opens.
			GUIPanelsParams.OnConfirmYes = () =>
				{
					Player.I.TutorialEnabled = !Player.I.TutorialEnabled;
					windowManager.HideWnd("ConfirmPanel");
				};

			GUIPanelsParams.OnConfirmNo = () =>
				{
					windowManager.HideWnd("ConfirmPanel");
				};

			if (Player.I.TutorialEnabled)
			{
				GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("tutorial_txt_disable_tutorial");
				GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("tutorial_dlg_disable_tutorial");
			}
			else
			{
				GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("tutorial_txt_enable_tutorial");
				GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("tutorial_dlg_enable_tutorial");
			}

			windowManager.ChangeWndTo("ConfirmPanel");
		}
	}
}
