/*
 * A profile list window that shows each player id in a fixed set of labels and marks the selected
 * one with a border. New is enabled only below three profiles, and Delete only above one. Clicking
 * a label selects that profile, and OK saves and closes. Delete asks for confirmation through
 * GUIPanelsParams and ConfirmPanel, then deletes the profile and refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class PlayersPanel : wqWindowCustomClip
	{
		public List<tk2dTextMesh> playersElements;
		public List<GameObject> elementsBorders;

		[SerializeField]
		private tk2dSpriteButton buttonNew;
		[SerializeField]
		private tk2dSpriteButton buttonDelete;

		/// <summary>
		/// Maps each label's clickable item to its text mesh, so a click handler can read the
		/// chosen name; it is built once in Start.
		/// </summary>
		private Dictionary<tk2dUIItem, tk2dTextMesh> cachedPlayerLabels;

		private void Start ()
		{
			cachedPlayerLabels = new Dictionary<tk2dUIItem, tk2dTextMesh>();
			foreach (var label in playersElements)
			{
				cachedPlayerLabels.Add(label.GetComponent<tk2dUIItem>(), label);
			}
		}

		protected override void OnStartShow()
		{
			base.OnStartShow();
			UpdateList();
			UpdateButtons();
		}

		private void UpdateList ()
		{
			var i = 0;
			// Every label is hidden first, so labels left over from a longer list disappear.
			for (i = 0; i < playersElements.Count; i++)
			{
				playersElements[i].gameObject.SetActive(false);
			}

			i = 0;
			foreach (var plrName in Player.Instance.Ids)
			{
				// Ids are laid out in order, the i-th id going to the i-th label and border, so
				// Ids must not outnumber playersElements.
				if (i < Player.Instance.Ids.Count)
				{
					playersElements[i].gameObject.SetActive(true);
					playersElements[i].text = plrName;
					elementsBorders[i].SetActive(playersElements[i].text.Equals(Player.Instance.SelectedId));
				}
				else
				{
					playersElements[i].gameObject.SetActive(false);
				}
				i++;
			}
		}

		private void UpdateButtons ()
		{
			// New stops at three profiles; Delete needs at least two, so one profile always
			// remains.
			if (Player.Instance.Ids.Count >= 3)
			{
				buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
			}
			else
			{
				buttonNew.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
			}

			if (Player.Instance.Ids.Count <= 1)
			{
				buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kDisabled;
			}
			else
			{
				buttonDelete.ButtonState = tk2dSpriteButton.eButtonState.kNormal;
			}
		}

		public void OnPlayerElement_Clicked (tk2dUIItem item)
		{
			// Clicking the already selected profile does nothing; otherwise the player switches
			// and the borders are redrawn.
			if (Player.Instance.SelectedId.Equals(cachedPlayerLabels[item].text))
			{
				return;
			}

			Player.I.SelectPlayer(cachedPlayerLabels[item].text);
			UpdateList();
		}

		public void OnButtonOk_Clicked ()
		{
			Player.Instance.Save();
			wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
		}


		public void OnButtonCreate_Clicked ()
		{
			wqSingleWindowManager.Instance.wndManager.ChangeWndTo("NewPlayerPanel", true, true, true);
		}

		public void OnButtonDelete_Clicked ()
		{
			if (Player.Instance.Ids.Count == 1)
			{
				return;
			}
			GUIPanelsParams.confirmTitle = LocalizationManager.GetLocalizedString("profiles_txt_header_delete_player");
			GUIPanelsParams.confirmBody = string.Format(LocalizationManager.GetLocalizedString("profiles_dlg_delete_confirm") , Player.Instance.SelectedId);
			GUIPanelsParams.OnConfirmYes = OnDeleteConfirm_Yes;
			GUIPanelsParams.OnConfirmNo = OnDeleteConfirm_No;

			wqSingleWindowManager.Instance.wndManager.ChangeWndTo("ConfirmPanel", true, true, true);
		}

		public void OnDeleteConfirm_Yes ()
		{
			// Switches back to this panel first, then deletes the profile and redraws the list and
			// buttons.
			wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);
			
			Player.I.DeletePlayer();
			
			this.UpdateList();

			this.UpdateButtons();
		}

		public void OnDeleteConfirm_No ()
		{
			wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PlayersPanel", true, true, true);
		}
	}
}
