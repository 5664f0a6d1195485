/*
 * Drives the main menu scene. On start it hides desktop-only buttons on mobile, fades in from
 * black, and then makes sure a player profile exists. Buttons open panels through windowManager,
 * and quitting goes through a confirm panel that is fed via GUIPanelsParams. Moving to the map
 * hides every window, fades to black, stores StartComics or MetaMap in Player.NextScene, and loads
 * the Loader scene.
 */
using DG.Tweening;
using UnityEngine;

namespace TimeManagerEngine
{
	public class MainMenuManager : wqLocalSingletonBehaviour<MainMenuManager>
	{
		public wqWindowManager windowManager;

		[SerializeField]
		private tk2dSprite shadowScene;

		[SerializeField]
		private GameObject exitButton;

		[SerializeField]
		private GameObject trophyButton;

		[SerializeField]
		private GameObject welcomeLabel;

		[SerializeField]
		private GameObject profilesButton;

		[SerializeField]
		private GameObject gameNameText;

		private void Start ()
		{
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				exitButton.SetActive(false);
				welcomeLabel.SetActive(false);
				profilesButton.SetActive(false);
			}

			this.StartCoroutine(FadeIn());

			// Menu music is started here only when the previous scene was GameComics.
			if (AudioManager.PrevScene == AudioManager.SceneForMusicEnum.GameComics)
			{
				AudioManager.I.PlayMusic(AudioClipId.music_main_menu);
			}

			if (!ProjectSettings.I.isTrophiesEnabled)
			{
				trophyButton.SetActive(false);
			}

			if (gameNameText)
			{
				gameNameText.SetActive(ProjectSettings.I.showLocalizedGameName);
			}
		}

		public void OpenPlayerPanel ()
		{
			windowManager.ShowWnd("PlayersPanel", true, false, true);
		}

		public void OpenAchievementsPanel()
		{
			windowManager.ShowWnd("AchievementsPanel", true, false, true);
		}

		public void OpenSettingsPanel ()
		{
			windowManager.ShowWnd("SettingsPanel", true, false, true);
		}

		public void MoveToMap ()
		{
			windowManager.HideAll(true);
			this.StartCoroutine(FadeOut(0));
		}

		public void OnButtonQuit_Click ()
		{
			// The shared GUIPanelsParams texts and callbacks are filled before ConfirmPanel is
			// shown; Yes and No come back through the two handlers below.
			GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("title_txt_exit_header");
			GUIPanelsParams.confirmBody = LocalizationManager.GetLocalizedString("title_dlg_exit_confirm");
			GUIPanelsParams.OnConfirmYes = OnQuitConfirmYes_Clicked;
			GUIPanelsParams.OnConfirmNo = OnQuitConfirmNo_Clicked;

			windowManager.ChangeWndTo("ConfirmPanel", true, true, true);
		}

		private void OnQuitConfirmYes_Clicked ()
		{
			windowManager.HideWnd("ConfirmPanel", true, false);
			Player.Instance.Save();
			Application.Quit();
		}

		private void OnQuitConfirmNo_Clicked ()
		{
			windowManager.HideWnd("ConfirmPanel", true, false);
		}

		private System.Collections.IEnumerator FadeIn ()
		{
			var col = new Color(0, 0, 0, 1);
			shadowScene.color = col;
			shadowScene.gameObject.SetActive(true);
			while (col.a > 0)
			{
				shadowScene.color = col;
				// Alpha drops by 1.5 per second, so the fade takes about 0.67 s; Max clamps it at
				// 0 so the loop ends.
				col.a = Mathf.Max(0, col.a - 1.5f * Time.deltaTime);
				yield return 0;
			}
			shadowScene.gameObject.SetActive(false);

			// With no selected profile, mobile creates a default player named Player, while
			// desktop opens NewPlayerPanel to ask for a name.
			if (string.IsNullOrEmpty(Player.Instance.SelectedId))
			{
				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
				{
					Player.I.AddPlayer("Player");
				}
				else
				{
					windowManager.ShowWnd("NewPlayerPanel", true, false, true);
				}
			}
		}

		private System.Collections.IEnumerator FadeOut (int mode)
		{
			var col = new Color(0, 0, 0, 0);
			shadowScene.gameObject.SetActive(true);
			while (col.a < 1)
			{
				shadowScene.color = col;
				// Alpha rises by 2 per second, so the screen is fully black after about 0.5 s, and
				// only then is the next scene chosen.
				col.a = Mathf.Min(1, col.a + 2 * Time.deltaTime);
				yield return 0;
			}

			// The opening comics play once. When the top unlocked level is 1 and comic 0 is
			// unseen, comic 0 is marked seen and saved before loading.
			if (Player.I.MaxAvailableLevel == 1 && Player.I.comicsShowed[0] == 0)
			{
				Player.I.NextScene = "StartComics";
				Player.I.comicsShowed[0] = 1;
				Player.I.Save();
			}
			else
			{
				Player.I.NextScene = "MetaMap";
			}
			// Loader is loaded in both cases; NextScene carries the real destination.
			Application.LoadLevel("Loader");
		}

		public void OnBtnExtrasClick ()
		{
			windowManager.ShowWnd("ExtrasPanel", true, false, true);
		}
	}
}
