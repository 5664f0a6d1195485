/*
 * Plays sound effects and background music for the whole game from one global object. DoAwake
 * merges the sound and music entry lists into one dictionary keyed by clip id. PlaySound takes an
 * AudioSource from a reusable pool and returns it after the clip's length. Only one music
 * coroutine runs at a time: PlayMusic and PlayGameMusic each stop the other, ramp the volume to
 * zero, then repeat the new clip with fades at both ends. Every volume is the clip volume times
 * the player's setting divided by 100.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;


namespace TimeManagerEngine
{
    public class AudioManager : wqGlobalSingletonBehaviour<AudioManager>
    {
        public enum SceneForMusicEnum
        {
            GameComics,
            MenuMap
        }

        [SerializeField]
        private List<AudioClipEntity> soundAudioClipEntities;
        
        [SerializeField]
        public List<AudioClipEntity> musicAudioClipEntities;

        [SerializeField]
        private List<AudioClipId> gameMusicIds;

        private AudioSource musicSource;
        private Dictionary<AudioClipId, AudioClipEntity> cachedAudioClipEntities;
        private AudioClipEntity currentPlayingMusicClip;
        
        public static bool ContinueMusicOnMap;

        public static SceneForMusicEnum CurrentScene;
        public static SceneForMusicEnum PrevScene;
        

        private const int MIN_MUSIC_CLIPS_IN_ROW = 1;
        private const int MAX_MUSIC_CLIPS_IN_ROW = 1;
        /// <summary>
        /// This is the pause between passes of the game-music loop; at 0 the next pass starts on
        /// the following frame.
        /// </summary>
        private const int SILENCE_TIME_SECONDS = 0;

        /// <summary>
        /// This is the length of every fade. Each music pass also subtracts two of these from the
        /// clip length so that both fades fit inside it.
        /// </summary>
        private const float FADE_TIME_SECONDS = 1f;

        /// <summary>
        /// Idle sound sources. A source leaves this list while it plays and is added back after its
        /// clip's length.
        /// </summary>
        private List<AudioSource> freeSoundSources = new List<AudioSource>();

        private int _numberOfGameMusic;
        /// <summary>
        /// Set while PlayingGameMusic runs, its first fade included. PlayingMusic uses it to stop
        /// that loop by name, and a second PlayGameMusic call uses it to return at once.
        /// </summary>
        private bool gameMusicPlayingNow;

        /// <summary>
        /// Handle of the running PlayingMusic coroutine, kept so it can be stopped.
        /// PlayingGameMusic sets it to null once it has taken over.
        /// </summary>
        private Coroutine musicCoroutine;

        /// <summary>
        /// Runs when the player's music volume changes, e.g. setting 75 and clip volume 0.8 give
        /// 0.6. During a fade, the fade coroutine overwrites this every frame, but it also
        /// recomputes from the current setting.
        /// </summary>
        public void UpdateMusic()
        {
            if(currentPlayingMusicClip != null)
                musicSource.volume = (Player.Instance.MusicVolume / 100f) * currentPlayingMusicClip.Volume;
        }

        public override void DoAwake()
        {
            base.DoAwake();
            // The handler checks for a current clip, so a volume event before any music plays
            // changes nothing.
            Player.I.event_music_volume_changed += UpdateMusic;
            gameObject.AddComponent<AudioListener>();
            // This first source is reserved for music; sound sources are created separately, on
            // demand.
            musicSource = CreateNewAudioSource();

            // Sound and music entries share one dictionary, so ids must be unique across both
            // lists; Dictionary.Add throws ArgumentException on a duplicate.
            cachedAudioClipEntities = new Dictionary<AudioClipId, AudioClipEntity>();
            if (soundAudioClipEntities != null)
            {
                foreach (AudioClipEntity clipEntity in soundAudioClipEntities)
                {
                    cachedAudioClipEntities.Add(clipEntity.Id, clipEntity);
                }
            }
            var count = 0;
            if(musicAudioClipEntities != null)
            {
                foreach(AudioClipEntity clipEntity in musicAudioClipEntities)
                {
                    print(count++ + "  " + clipEntity.Id);
                    cachedAudioClipEntities.Add(clipEntity.Id, clipEntity);
                }
            }
            
        }

        private AudioSource CreateNewAudioSource()
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            // Sources start non-looping so a sound stops by itself; PlayingGameMusic later sets
            // loop on the music source.
            source.loop = false;
            return source;
        }

        public void PlaySound(AudioClipId soundId, float delay = 0f)
        {
            // Any non-zero delay, compared exactly, reschedules the call. The delayed call comes
            // back with delay 0 and plays directly.
            if(!delay.Equals(0f))
            {
                StartCoroutine(PlaySoundDelayed(soundId, delay));
                return;
            }

            // The pool grows by one source only when no idle source is left.
            if(freeSoundSources.Count == 0)
            {
                freeSoundSources.Add(CreateNewAudioSource());
            }

            AudioSource source = freeSoundSources[0];
            freeSoundSources.Remove(source);

            if(!cachedAudioClipEntities.ContainsKey(soundId))
            {
                freeSoundSources.Add(source);
                return;
            }

            source.clip = cachedAudioClipEntities[soundId].TargetAudioClip;
            // For example, entry volume 0.5 and sound setting 80 give 0.4.
            source.volume = cachedAudioClipEntities[soundId].Volume * (Player.Instance.SoundVolume / 100f);
            source.Play();
            // The source goes back to the pool after the clip's length in seconds.
            StartCoroutine(MakeSoundAudioSourceFree(source, cachedAudioClipEntities[soundId].TargetAudioClip.length));
        }

        private IEnumerator MakeSoundAudioSourceFree(AudioSource source, float delay)
        {
            yield return new WaitForSeconds(delay);
            source.Stop();
            freeSoundSources.Add(source);
        }

        private IEnumerator PlaySoundDelayed(AudioClipId soundId, float delay)
        {
            yield return new WaitForSeconds(delay);
            PlaySound(soundId);
        }

        /// <summary>
        /// Restarting replaces any running PlayingMusic coroutine, so only one plain music loop
        /// exists at a time.
        /// </summary>
        public void PlayMusic(AudioClipId musicId)
        {
            if(musicCoroutine != null)
            {
                StopCoroutine(musicCoroutine);
            }
            musicCoroutine = StartCoroutine(PlayingMusic(musicId));
        }

        private IEnumerator PlayingMusic(AudioClipId musicId)
        {
            // PlayingGameMusic was started by its string name, and StopCoroutine with a string
            // only stops coroutines started that way, so this name must match the one in
            // PlayGameMusic.
            if (gameMusicPlayingNow)
            {
                StopCoroutine("PlayingGameMusic");
                gameMusicPlayingNow = false;
            }
            // If something is already playing, it is ramped to silence before the clip is
            // switched.
            if (currentPlayingMusicClip != null)
            {
                yield return StartCoroutine(MusicFadeIn());
            }

            // Each pass restarts the clip from volume 0, fades up, waits the clip length minus
            // both fades, then fades to 0. With a 60 s clip the steady part lasts 58 s.
            while (true)
            {
                if (cachedAudioClipEntities.ContainsKey(musicId))
                {
                    currentPlayingMusicClip = cachedAudioClipEntities[musicId];
                    musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                    musicSource.volume = 0f;
                    musicSource.Play();
                }
                else if (currentPlayingMusicClip == null)
                {
                    yield break;
                }

                yield return StartCoroutine(MusicFadeOut());

                yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);

                yield return StartCoroutine(MusicFadeIn()); 
            }
        }

        /// <summary>
        /// A call while game music is already looping only changes the index. The new coroutine
        /// returns at once, and the running loop reads the index at its next pass.
        /// </summary>
        public void PlayGameMusic(int musicNumber)
        {
            _numberOfGameMusic = musicNumber;
            StartCoroutine("PlayingGameMusic");
        }

        private IEnumerator PlayingGameMusic()
        {
            if (gameMusicPlayingNow) yield break;

            gameMusicPlayingNow = true;
            if (musicCoroutine != null)
            {
                StopCoroutine(musicCoroutine);
    
                yield return StartCoroutine(MusicFadeIn());

                musicCoroutine = null;
            }

            while (true)
            {
                // gameMusicIds maps the number to a clip id. The lookup uses the indexer, so an id
                // missing from the dictionary throws KeyNotFoundException.
                currentPlayingMusicClip = cachedAudioClipEntities[gameMusicIds[_numberOfGameMusic]];
                musicSource.clip = currentPlayingMusicClip.TargetAudioClip;
                musicSource.volume = 0f;
                musicSource.loop = true;
                musicSource.Play();
        
                yield return StartCoroutine(MusicFadeOut());

                yield return new WaitForSeconds(currentPlayingMusicClip.TargetAudioClip.length - FADE_TIME_SECONDS * 2);

                yield return StartCoroutine(MusicFadeIn());

                yield return new WaitForSeconds(SILENCE_TIME_SECONDS);
            }
        }

        /// <summary>
        /// Ramps the music volume from its full level down to 0 over FADE_TIME_SECONDS, recomputing
        /// the full level every frame. With a full level of 0.4, at 0.5 s delta is 0.2 and the
        /// volume is 0.2.
        /// </summary>
        private IEnumerator MusicFadeIn()
        {
            float elapsedTime = 0;
            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float cachedVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
                float delta = (elapsedTime / FADE_TIME_SECONDS) * cachedVolume;
                musicSource.volume = Mathf.MoveTowards(cachedVolume, 0f, delta);
                elapsedTime += Time.deltaTime;
                yield return null;
            }
            // Frame steps can overshoot the end of the loop, so the volume is pinned to exactly 0.
            musicSource.volume = 0f;
        }

        /// <summary>
        /// Ramps linearly from the volume at the start towards the full level over
        /// FADE_TIME_SECONDS. For example, going from 0 to 0.6, the volume is 0.15 at 0.25 s.
        /// </summary>
        IEnumerator MusicFadeOut()
        {
            float elapsedTime = 0;
            float cachedVolume = musicSource.volume;
            while (elapsedTime <= FADE_TIME_SECONDS)
            {
                float targetVolume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
                float delta = elapsedTime / FADE_TIME_SECONDS * Mathf.Abs(cachedVolume - targetVolume);
                musicSource.volume = Mathf.MoveTowards(cachedVolume, targetVolume, delta);
                elapsedTime += Time.deltaTime;
                yield return null;
            }
            // The fade ends exactly at the full level, whatever the frame timing.
            musicSource.volume = currentPlayingMusicClip.Volume * (Player.Instance.MusicVolume / 100f);
        }

        /// <summary>
        /// The Loader scene is skipped so the pair tracks real scenes. MetaMap, then Loader, then
        /// Game_temp leaves PrevScene as MenuMap and CurrentScene as GameComics. Any scene other
        /// than MainMenu, MetaMap and Loader counts as GameComics.
        /// </summary>
        void OnLevelWasLoaded()
        {
            print(SceneManager.GetActiveScene().name);
            if (SceneManager.GetActiveScene().name == "MainMenu" || SceneManager.GetActiveScene().name == "MetaMap")
            {
                PrevScene = CurrentScene;
                CurrentScene = SceneForMusicEnum.MenuMap;
            }
            else if (SceneManager.GetActiveScene().name != "Loader")
            {
                PrevScene = CurrentScene;
                CurrentScene = SceneForMusicEnum.GameComics;
            }
        }
    }
}
