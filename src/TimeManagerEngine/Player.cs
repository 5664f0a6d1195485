/*
 * The player's profiles and settings, kept across scenes and saved as JSON in
 * Application.persistentDataPath. Level progress, stars, trophies, comics and modes belong to the
 * selected profile; volumes, mute, fullscreen and cursor to the whole game. ResourcesHave and the
 * level in play are not saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace TimeManagerEngine
{
	public class Player : wqGlobalSingletonBehaviour<Player>
	{
		/// <summary>
		/// Sizes the star arrays of each new profile and caps CurrentLevel in
		/// LevelDataManager.NextLevel.
		/// </summary>
		public const int LevelsCount = 50;
		const string SaveFileName = "players.json";

		public class Profile
		{
			public int MaxAvailableLevel = 1;
			public int MaxAvailableLevelBonus = 1;
			public int CurrentLevel = 1;
			public int CurrentLevelBonus = 1;
			public int[] levelStars = new int[LevelsCount];
			public int[] levelStarsBonus = new int[LevelsCount];
			public int[] achievements = new int[20];
			public int[] comicsShowed = new int[6];
			public GameMode SelectedGameMode = GameMode.classicMode;
			public LevelsModeEnum SelectedLevelsMode = LevelsModeEnum.classicLevels;
			public bool TutorialEnabled = true;
		}

		/// <summary>
		/// The whole save file: Profiles is keyed by the same names that Ids lists, and the volume,
		/// mute, fullscreen and cursor settings sit beside them for every profile.
		/// </summary>
		class SaveData
		{
			public string SelectedId = "";
			public List<string> Ids = new List<string>();
			public Dictionary<string, Profile> Profiles = new Dictionary<string, Profile>();
			public int SoundVolume = 100;
			public int MusicVolume = 100;
			public bool IsMuteSound;
			public bool IsMuteMusic;
			public bool Fullscreen = true;
			public bool SystemCursor;
		}

		SaveData data = new SaveData();
		/// <summary>
		/// The selected entry of data.Profiles, so changes made through the properties below land
		/// in data and are written by the next Save; with no selected id it is a fresh Profile
		/// outside data, and its changes are never saved.
		/// </summary>
		Profile profile = new Profile();

		public event Action<ResourcesAmount> event_resourcesAmountChanged;
		public event Action event_music_volume_changed;
		public event Action event_sound_volume_changed;
		public event Action event_tutorial_enabled_changed;
		public event Action<string> event_selectedIdChanged;

		public ResourcesAmount ResourcesHave = new ResourcesAmount();
		public int currStarsAmount { get; set; }
		public string NextScene { get; set; }

		static string SavePath { get { return Path.Combine(Application.persistentDataPath, SaveFileName); } }

		public override void DoAwake ()
		{
			Load();
		}

		void Load ()
		{
			if (File.Exists(SavePath))
			{
				// A missing file keeps the defaults, and a file that reads as null is replaced by
				// them.
				data = JsonConvert.DeserializeObject<SaveData>(File.ReadAllText(SavePath)) ?? new SaveData();
			}
			SelectProfile(data.SelectedId);
		}

		void SelectProfile (string id)
		{
			Profile found;
			// An id that is null or has no profile falls back to "", so a stale SelectedId of "x"
			// with no "x" profile selects a default profile.
			data.SelectedId = id != null && data.Profiles.TryGetValue(id, out found) ? id : "";
			profile = data.SelectedId == "" ? new Profile() : data.Profiles[data.SelectedId];
		}

		public void Save ()
		{
			// Writes every profile and setting at once, replacing the whole file.
			File.WriteAllText(SavePath, JsonConvert.SerializeObject(data, Formatting.Indented));
		}

		public void SaveLevelData ()
		{
			Save();
		}

		public List<string> Ids { get { return data.Ids; } }

		public string SelectedId { get { return data.SelectedId; } }

		/// <summary>
		/// A name already in Ids is neither added twice nor reset, only selected; saving after
		/// selecting keeps the new SelectedId in the file.
		/// </summary>
		public void AddPlayer (string name)
		{
			if (!data.Ids.Contains(name))
			{
				data.Ids.Add(name);
				data.Profiles[name] = new Profile();
			}
			SelectPlayer(name);
			Save();
		}

		public void SelectPlayer (string id)
		{
			// Does not save; the event carries the id actually chosen, which is "" when the id is
			// unknown, and the tutorial event follows because that flag belongs to the profile.
			SelectProfile(id);
			if (event_selectedIdChanged != null)
			{
				event_selectedIdChanged(data.SelectedId);
			}
			if (event_tutorial_enabled_changed != null)
			{
				event_tutorial_enabled_changed();
			}
		}

		public void DeletePlayer ()
		{
			data.Ids.Remove(data.SelectedId);
			data.Profiles.Remove(data.SelectedId);
			// Selects the first remaining id, or a default unsaved profile when none is left;
			// nothing is saved here.
			SelectPlayer(data.Ids.FirstOrDefault());
		}

		public int MaxAvailableLevel { get { return profile.MaxAvailableLevel; } set { profile.MaxAvailableLevel = value; } }
		public int MaxAvailableLevelBonus { get { return profile.MaxAvailableLevelBonus; } set { profile.MaxAvailableLevelBonus = value; } }
		public int CurrentLevel { get { return profile.CurrentLevel; } set { profile.CurrentLevel = value; profile.SelectedLevelsMode = LevelsModeEnum.classicLevels; } }
		public int CurrentLevelBonus { get { return profile.CurrentLevelBonus; } set { profile.CurrentLevelBonus = value; profile.SelectedLevelsMode = LevelsModeEnum.bonusLevels; } }
		public int[] levelStars { get { return profile.levelStars; } }
		public int[] levelStarsBonus { get { return profile.levelStarsBonus; } }
		public int[] achievements { get { return profile.achievements; } }
		public int[] comicsShowed { get { return profile.comicsShowed; } }
		public GameMode SelectedGameMode { get { return profile.SelectedGameMode; } }
		/// <summary>The kind of the level last chosen: setting CurrentLevel or CurrentLevelBonus sets it.</summary>
		public LevelsModeEnum SelectedLevelsMode { get { return profile.SelectedLevelsMode; } }

		public void ChangeGameMode (GameMode mode)
		{
			// Unlike the other profile setters this one saves at once.
			profile.SelectedGameMode = mode;
			Save();
		}

		public bool TutorialEnabled
		{
			get { return profile.TutorialEnabled; }
			set
			{
				// The event fires even when the value is unchanged, and nothing is saved.
				profile.TutorialEnabled = value;
				if (event_tutorial_enabled_changed != null)
				{
					event_tutorial_enabled_changed();
				}
			}
		}

		public int SoundVolume
		{
			// While muted this reads 0 but the stored volume is kept.
			get { return data.IsMuteSound ? 0 : data.SoundVolume; }
			set
			{
				// Compared with the effective volume: muted with 100 stored, setting 0 returns
				// early and stays muted, while setting 100 stores it, unmutes and raises the
				// event.
				if (value == SoundVolume)
				{
					return;
				}
				data.SoundVolume = value;
				data.IsMuteSound = false;
				if (event_sound_volume_changed != null)
				{
					event_sound_volume_changed();
				}
			}
		}

		public int MusicVolume
		{
			get { return data.IsMuteMusic ? 0 : data.MusicVolume; }
			set
			{
				if (value == MusicVolume)
				{
					return;
				}
				data.MusicVolume = value;
				data.IsMuteMusic = false;
				if (event_music_volume_changed != null)
				{
					event_music_volume_changed();
				}
			}
		}

		public bool IsMuteSound
		{
			get { return data.IsMuteSound; }
			set
			{
				// Only the flag changes, so unmuting brings back the stored volume; the event
				// fires even without a change.
				data.IsMuteSound = value;
				if (event_sound_volume_changed != null)
				{
					event_sound_volume_changed();
				}
			}
		}

		public bool IsMuteMusic
		{
			get { return data.IsMuteMusic; }
			set
			{
				data.IsMuteMusic = value;
				if (event_music_volume_changed != null)
				{
					event_music_volume_changed();
				}
			}
		}

		/// <summary>
		/// These only store the value; no event is raised.
		/// </summary>
		public bool Fullscreen { get { return data.Fullscreen; } set { data.Fullscreen = value; } }
		public bool SystemCursor { get { return data.SystemCursor; } set { data.SystemCursor = value; } }

		public void AddResources (ResourcesAmount res)
		{
			ResourcesHave.AddResources(res);
			ResourcesChanged();
		}

		public void AddResources (ResourcesAmount res, Vector3 worldPos)
		{
			// Resources are added before the flying effect plays; with no EffectManager only the
			// adding happens.
			AddResources(res);
			if (EffectManager.I != null)
			{
				var effect = EffectManager.I.CreateEffect(EffectType.kEffect_ResourceGroup, worldPos, null, false) as EffectResourcesGroup;
				if (effect != null)
				{
					effect.Play(res, worldPos, EffectType.kEffect_FlyUpResurces);
				}
			}
		}

		public void DecreaseResources (ResourcesAmount res)
		{
			// Subtracts by index for every resource type below Res_MaxIndex.
			for (int i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
			{
				ResourcesHave[(ResourceType)i] -= res[i];
			}
			ResourcesChanged();
		}

		/// <summary>Starts a level with these resources.</summary>
		public void SetResources (ResourcesAmount res)
		{
			// Replaces the amounts rather than adding to them; listeners are then handed the new
			// object.
			ResourcesHave = new ResourcesAmount(res);
			ResourcesChanged();
		}

		void ResourcesChanged ()
		{
			if (event_resourcesAmountChanged != null)
			{
				// Handlers get the live ResourcesHave object, not a snapshot.
				event_resourcesAmountChanged(ResourcesHave);
			}
		}
	}
}
