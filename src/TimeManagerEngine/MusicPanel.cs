/*
 * An extras music player. Choosing a song highlights its button and plays the music clip with the
 * same index. Choosing the same song again clears the highlight and plays clip 0. Back clears the
 * choice and resumes the menu music.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class MusicPanel : wqWindowCustomClip
	{
		public ExtrasSong[] ExtrasSongArr;

		public static MusicPanel Instance;
		/// <summary>
		/// A value of -1 means no song is chosen.
		/// </summary>
		private int ActiveSong = -1;

		public void OnBackBtnClick()
		{
			OffAllSongBtn();
			ActiveSong = -1;
			AudioManager.I.PlayMusic(AudioClipId.music_main_menu);
			wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
		}

		protected override void Awake()
		{
			base.Awake();
			Instance = this;

		}

		public void ChooseOtherSong(int songId)
		{
			OffAllSongBtn();
			if (ActiveSong == songId)
			{
				AudioManager.I.PlayMusic(AudioManager.I.musicAudioClipEntities[0].Id);
				ActiveSong = -1;
			}
			else
			{
				ExtrasSongArr[songId].ChooseSprite(true);
				ActiveSong = songId;
				AudioManager.I.PlayMusic(AudioManager.I.musicAudioClipEntities[songId].Id);
			}
		}

		private void OffAllSongBtn()
		{
			for (int j = 0; j < ExtrasSongArr.Length; j++)
			{
				ExtrasSongArr[j].ChooseSprite(false);
			}
		}
	}
}
