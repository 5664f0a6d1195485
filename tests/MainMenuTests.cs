/*
 * Drives the main menu through Play command lines and checks the printed "show" summary, scene
 * objects and the Player.I profile state. Each test gets a fresh temporary save folder. Restart
 * starts a new run on that same folder, so any check made after it shows what was written to disk
 * rather than what was held in memory. The tests read and change shared statics such as Player.I,
 * ProjectSettings.I and Engine, and test parallelization is turned off for the assembly.
 */
using System.IO;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class MainMenuTests
    {
        /// <summary>
        /// Types a name into NameInput and confirms it. It does not open NewPlayerPanel itself, so
        /// the panel must already be showing: on a fresh save folder, after a message is closed, or
        /// after NewPlayer is clicked.
        /// </summary>
        static void NewProfile(Play play, string name)
        {
            play.Do("call NameInput set_Text " + name, "click NewPlayerOk");
        }

        [Fact]
        public void StartFadesInPlaysMenuMusicAndAsksForAProfile()
        {
            // A new Play loads MainMenu with no profile and runs the engine for one second before
            // the first check.
            using (var play = new Play())
            {
                var shown = play.Show();
                Assert.Contains("Windows: NewPlayerPanel", shown);
                Assert.Contains("Music: music_main_menu", shown);
                Assert.False(Play.Find("Shadow").activeSelf);
                Assert.True(Play.Find("Trophies").activeSelf);
                // The trophies flag is read when the scene loads, so MainMenu is reloaded after
                // the flag is changed, and one second passes before the object is checked.
                ProjectSettings.I.isTrophiesEnabled = false;
                play.Do("load MainMenu", "wait 1");
                Assert.False(Play.Find("Trophies").activeSelf);
            }
        }

        [Fact]
        public void ProfilesAreCreatedCheckedSelectedDeletedAndKept()
        {
            using (var play = new Play())
            {
                // The leading tab in "\tBob" must not reach the profile, because the welcome text
                // is expected to read exactly "Bob".
                play.Do("call NameInput set_Text \tBob", "click NewPlayerOk");
                Assert.Equal("Bob", Play.Get<tk2dTextMesh>("WelcomeName").text);
                // Restart reuses DataPath. No window showing afterwards means the profile was
                // stored on disk, so there is no prompt for a new player.
                play.Restart();
                Assert.Contains("Windows: none", play.Show());

                // A second "Bob" is rejected with a message. Closing that message returns to
                // NewPlayerPanel instead of the players list.
                play.Do("click Profiles", "click NewPlayer", "call NameInput set_Text Bob", "click NewPlayerOk");
                var shown = play.Show();
                Assert.Contains("Windows: MessagePanel", shown);
                Assert.Contains("MessageBody: A player with this name already exists.", shown);
                play.Do("click MessageOk");
                Assert.Contains("Windows: NewPlayerPanel", play.Show());
                // set_Text with no argument empties the input, and an empty name gets its own
                // message.
                play.Do("call NameInput set_Text", "click NewPlayerOk");
                Assert.Contains("MessageBody: Please enter a name.", play.Show());
                play.Do("click MessageOk");

                // After the message closes, NewPlayerPanel is still open, so Ann can be typed
                // straight away. Cid needs NewPlayer to be clicked again.
                NewProfile(play, "Ann");
                play.Do("click NewPlayer");
                NewProfile(play, "Cid");
                Assert.Contains("Windows: PlayersPanel", play.Show());
                // With three profiles NewPlayer is disabled and the third slot's border is shown.
                Assert.Equal(tk2dSpriteButton.eButtonState.kDisabled, Play.Get<tk2dSpriteButton>("NewPlayer").ButtonState);
                Assert.True(Play.Find("PlayerBorder3").activeSelf);

                // Slot 1 holds Bob, the first profile made, so clicking it selects Bob and moves
                // the border to slot 1.
                play.Do("click PlayerName1");
                Assert.Equal("Bob", Player.I.SelectedId);
                Assert.True(Play.Find("PlayerBorder1").activeSelf);
                play.Do("click DeletePlayer");
                Assert.Contains("ConfirmBody: Do you really want to delete the player Bob?", play.Show());
                // ConfirmYes deletes the selected profile, and PlayersOk closes the list.
                play.Do("click ConfirmYes", "click PlayersOk");
                Assert.Equal(new[] { "Ann", "Cid" }, Player.I.Ids);

                // After a restart both the remaining ids and a selected id are expected to come
                // back from the save folder.
                play.Restart();
                Assert.Equal(new[] { "Ann", "Cid" }, Player.I.Ids);
                Assert.Equal("Ann", Player.I.SelectedId);
                Assert.Contains("Windows: none", play.Show());
            }
        }

        [Fact]
        public void DeleteIsOffWithOneProfile()
        {
            using (var play = new Play())
            {
                // Run with a single profile, so the delete button should be disabled.
                NewProfile(play, "Bob");
                play.Do("click Profiles");
                Assert.Equal(tk2dSpriteButton.eButtonState.kDisabled, Play.Get<tk2dSpriteButton>("DeletePlayer").ButtonState);
                // Refused fails the test unless the click is turned away. The panel and the one
                // profile must then be unchanged.
                play.Refused("DeletePlayer");
                Assert.Contains("Windows: PlayersPanel", play.Show());
                Assert.Single(Player.I.Ids);
            }
        }

        [Fact]
        public void SettingsSetVolumesMuteAndToggleAndDeclineRestores()
        {
            using (var play = new Play())
            {
                NewProfile(play, "Bob");
                play.Do("click Settings");
                // A slider value of 0.4 is stored as 40 and sets the first AudioSource on
                // AudioManager to 0.4, compared to two decimal places.
                play.Do("call MusicSlider set_Value 0.4", "wait 3");
                Assert.Equal(40, Player.I.MusicVolume);
                Assert.Equal(0.4f, AudioManager.I.GetComponents<AudioSource>()[0].volume, 2);
                // Muting sets SoundVolume to 0 and turns the button off. The second click brings
                // the volume back to 100.
                play.Do("click SoundButton");
                Assert.True(Player.I.IsMuteSound);
                Assert.Equal(0, Player.I.SoundVolume);
                Assert.Equal(tk2dSpriteButton.eButtonState.kOff, Play.Get<tk2dSpriteButton>("SoundButton").ButtonState);
                play.Do("click SoundButton");
                Assert.Equal(100, Player.I.SoundVolume);
                play.Do("click SystemCursorToggle");
                Assert.True(Player.I.SystemCursor);
                // Declining undoes the slider change, so MusicVolume goes from 40 back to 100, and
                // all windows close.
                play.Do("click SettingsDecline");
                Assert.Equal(100, Player.I.MusicVolume);
                Assert.Contains("Windows: none", play.Show());

                play.Do("click Settings");
                // With OK the value is saved: 0.25 becomes 25 and is still there after a restart.
                play.Do("call SoundSlider set_Value 0.25", "click SettingsOk");
                play.Restart();
                Assert.Equal(25, Player.I.SoundVolume);
            }
        }

        [Fact]
        public void FullscreenAndAMutedVolumeAreKeptThroughOkAndDecline()
        {
            using (var play = new Play())
            {
                NewProfile(play, "Bob");
                play.Do("click Settings");
                // A single Fullscreen click followed by OK leaves Fullscreen false after the
                // restart.
                play.Do("click FullscreenToggle", "click MusicButton", "click SettingsOk");
                play.Restart();
                Assert.False(Player.I.Fullscreen);
                // Opening Settings and declining at once must keep the muted music that was saved
                // before. Unmuting then brings the volume back to 100.
                play.Do("click Settings", "click SettingsDecline");
                Assert.True(Player.I.IsMuteMusic);
                play.Do("click Settings", "click MusicButton");
                Assert.Equal(100, Player.I.MusicVolume);
            }
        }

        [Fact]
        public void ModePanelChangesTheModeOutsideALevel()
        {
            using (var play = new Play())
            {
                NewProfile(play, "Bob");
                // ModePanel is reached from Settings. EasyMode changes the player's mode at once,
                // and ModeOk returns to SettingsPanel.
                play.Do("click Settings", "click SettingsMode");
                Assert.Contains("Windows: ModePanel", play.Show());
                play.Do("click EasyMode");
                Assert.Equal(GameMode.easyMode, Player.I.SelectedGameMode);
                play.Do("click ModeOk");
                Assert.Contains("Windows: SettingsPanel", play.Show());
            }
        }

        [Fact]
        public void QuitAsksThenSavesAndQuitsOrCloses()
        {
            using (var play = new Play())
            {
                NewProfile(play, "Bob");
                // ConfirmNo closes the prompt without asking the engine to quit.
                play.Do("click Quit", "click ConfirmNo");
                Assert.Contains("Windows: none", play.Show());
                Assert.False(Engine.QuitRequested);
                // players.json is deleted first, so the later existence check shows that
                // confirming the quit writes it again.
                File.Delete(Path.Combine(play.DataPath, "players.json"));
                play.Do("click Quit", "click ConfirmYes");
                Assert.True(Engine.QuitRequested);
                Assert.True(File.Exists(Path.Combine(play.DataPath, "players.json")));
            }
        }

        [Fact]
        public void PlayGoesToTheStartComicsFirstThenToTheMap()
        {
            using (var play = new Play())
            {
                NewProfile(play, "Bob");
                // The first Play opens StartComics and sets comicsShowed[0] to 1. Play from a
                // reloaded menu then goes to MetaMap instead.
                play.Do("click Play", "wait 1");
                Assert.Equal("StartComics", Engine.SceneName);
                Assert.Equal(1, Player.I.comicsShowed[0]);
                play.Do("load MainMenu", "click Play", "wait 1");
                Assert.Equal("MetaMap", Engine.SceneName);
            }
        }
    }
}
