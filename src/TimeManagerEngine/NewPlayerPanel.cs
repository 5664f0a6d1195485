/*
 * A profile creation window in the main menu. On show it clears the name field, and when no
 * profiles exist it disables Cancel so that a first profile must be made. OK trims the name and
 * rejects an empty or existing name with a message whose OK returns here. A valid name is added;
 * the window then closes on first launch, or goes back to PlayersPanel otherwise.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class NewPlayerPanel : wqWindowCustomClip
	{
		[SerializeField]
		private tk2dSpriteButton cancelButton;
		[SerializeField]
		private tk2dUITextInput nameInput;

		private bool isFirstLaunch;
		
		protected override void Awake()
		{
			base.Awake();
			nameInput.emptyDisplayText = LocalizationManager.GetLocalizedString("profiles_dlg_type_here");
		}

		protected override void OnStartShow()
		{
			nameInput.Text = string.Empty;
			// isFirstLaunch is decided here so that OK knows whether there is a players list to
			// return to.
			if (Player.Instance.Ids.Count <= 0)
			{
				cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
				isFirstLaunch = true;
			}
			else
			{
				cancelButton.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
				isFirstLaunch = false;
			}
			base.OnStartShow();
		}

		public void OnButtonOk_Clicked ()
		{
			var name = nameInput.Text.Trim();
			if (!string.IsNullOrEmpty(name))
			{
				// The check runs on the trimmed name, so " Ann " matches an existing "Ann".
				if (Player.Instance.Ids.Contains(name))
				{
					GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
					GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_exist");
					GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;

					MainMenuManager.Instance.windowManager.ChangeWndTo("MessagePanel",true, true, true);
					return;
				}
				Player.I.AddPlayer(name.Trim());
			}
			else
			{
				GUIPanelsParams.messageTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_error");
				GUIPanelsParams.messageBody = LocalizationManager.GetLocalizedString("profiles_dlg_name_empty");
				GUIPanelsParams.OnMessageOk = OnMessageOk_Clicked;

				MainMenuManager.Instance.windowManager.ChangeWndTo("MessagePanel", true, true, true);
				return;
			}

			// On first launch there is no list to go back to, so the window just hides.
			if (isFirstLaunch)
			{
				MainMenuManager.Instance.windowManager.HideWnd(this, true, false);
				isFirstLaunch = false;
				return;
			}
			
			MainMenuManager.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
		}

		public void OnButtonCancel_Clicked ()
		{
			MainMenuManager.Instance.windowManager.ChangeWndTo("PlayersPanel", true, true, true);
		}

		public void OnMessageOk_Clicked ()
		{
			MainMenuManager.Instance.windowManager.ChangeWndTo("NewPlayerPanel", true, true, true);
		}
	}
}
