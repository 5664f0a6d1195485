/*
 * The map of levels: its buttons' number colours, and the event that refreshes every button.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
	public class MetaMapManager : wqLocalSingletonBehaviour<MetaMapManager>
	{
		public Color DisableNumberColor = new Color(0.5f, 0.5f, 0.5f);
		public Color EnableNumberColor = Color.white;

		public event Action OnMapButtonUpdate;

		void Start ()
		{
			if (AudioManager.PrevScene == AudioManager.SceneForMusicEnum.GameComics)
			{
				AudioManager.I.PlayMusic(AudioClipId.music_main_menu);
			}
		}

		public void UpdateButtons ()
		{
			if (OnMapButtonUpdate != null)
			{
				OnMapButtonUpdate();
			}
		}

		/// <summary>Plays the level selected on the map.</summary>
		public void OnButtonPlay_Click ()
		{
			Player.I.NextScene = "Game_temp";
			Application.LoadLevel("Loader");
		}
	}
}
