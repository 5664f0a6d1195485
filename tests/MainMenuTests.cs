using System.IO;
using System.Linq;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class MainMenuTests
    {
        static void NewProfile(Play play, string name)
        {
            play.Do("call NameInput set_Text " + name, "click NewPlayerOk");
        }

        [Fact]
        public void StartFadesInPlaysMenuMusicAndAsksForAProfile()
        {
            using (var play = new Play())
            {
                var shown = play.Show();
                Assert.Contains("Windows: NewPlayerPanel", shown);
                Assert.Contains("Music: music_main_menu", shown);
                Assert.False(Play.Find("Shadow").activeSelf);
                Assert.True(Play.Find("Trophies").activeSelf);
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
                play.Do("call NameInput set_Text \tBob", "click NewPlayerOk");
                Assert.Equal("Bob", Play.Get<tk2dTextMesh>("WelcomeName").text);
                play.Restart();
                Assert.Contains("Windows: none", play.Show());

                play.Do("click Profiles", "call PlayersPanel OnButtonCreate_Clicked", "call NameInput set_Text Bob", "click NewPlayerOk");
                var shown = play.Show();
                Assert.Contains("Windows: MessagePanel", shown);
                Assert.Contains("MessageBody: A player with this name already exists.", shown);
                play.Do("call MessagePanel OnButtonClick_Ok");
                Assert.Contains("Windows: NewPlayerPanel", play.Show());
                play.Do("call NameInput set_Text", "click NewPlayerOk");
                Assert.Contains("MessageBody: Please enter a name.", play.Show());
                play.Do("call MessagePanel OnButtonClick_Ok");

                NewProfile(play, "Ann");
                play.Do("call PlayersPanel OnButtonCreate_Clicked");
                NewProfile(play, "Cid");
                Assert.Contains("Windows: PlayersPanel", play.Show());
                Assert.Equal(tk2dSpriteButton.eButtonState.kDisabled, Play.Get<tk2dSpriteButton>("NewPlayer").ButtonState);
                Assert.True(Play.Find("PlayerBorder3").activeSelf);

                play.Do("call PlayersPanel OnPlayerElement_Clicked PlayerName1");
                Assert.Equal("Bob", Player.I.SelectedId);
                Assert.True(Play.Find("PlayerBorder1").activeSelf);
                play.Do("call PlayersPanel OnButtonDelete_Clicked");
                Assert.Contains("ConfirmBody: Do you really want to delete the player Bob?", play.Show());
                play.Do("call ConfirmPanel OnButtonClick_Yes", "call PlayersPanel OnButtonOk_Clicked");
                Assert.Equal(new[] { "Ann", "Cid" }, Player.I.Ids);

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
                NewProfile(play, "Bob");
                play.Do("click Profiles");
                Assert.Equal(tk2dSpriteButton.eButtonState.kDisabled, Play.Get<tk2dSpriteButton>("DeletePlayer").ButtonState);
                play.Do("call PlayersPanel OnButtonDelete_Clicked");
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
                Play.Get<tk2dUIScrollbar>("MusicSlider").Value = 0.4f;
                play.Do("call SettingsPanel OnSliderMusic_ValueChanged MusicSlider", "wait 3");
                Assert.Equal(40, Player.I.MusicVolume);
                Assert.Equal(0.4f, AudioManager.I.GetComponents<AudioSource>()[0].volume, 2);
                play.Do("call SettingsPanel OnButtonSound_Clicked");
                Assert.True(Player.I.IsMuteSound);
                Assert.Equal(0, Player.I.SoundVolume);
                Assert.Equal(tk2dSpriteButton.eButtonState.kOff, Play.Get<tk2dSpriteButton>("SoundButton").ButtonState);
                play.Do("call SettingsPanel OnButtonSound_Clicked");
                Assert.Equal(100, Player.I.SoundVolume);
                Play.Get<tk2dUIToggleButton>("SystemCursorToggle").IsOn = true;
                play.Do("call SettingsPanel OnToggleSystemCursor_Changed SystemCursorToggle");
                Assert.True(Player.I.SystemCursor);
                play.Do("call SettingsPanel OnButtonDecline_Clicked");
                Assert.Equal(100, Player.I.MusicVolume);
                Assert.Contains("Windows: none", play.Show());

                play.Do("click Settings");
                Play.Get<tk2dUIScrollbar>("SoundSlider").Value = 0.25f;
                play.Do("call SettingsPanel OnSliderSound_ValueChanged SoundSlider", "call SettingsPanel OnButtonOk_Clicked");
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
                Play.Get<tk2dUIToggleButton>("FullscreenToggle").IsOn = false;
                play.Do("call SettingsPanel OnToggleFullscreen_Toggle FullscreenToggle", "call SettingsPanel OnButtonMusic_Clicked", "call SettingsPanel OnButtonOk_Clicked");
                play.Restart();
                Assert.False(Player.I.Fullscreen);
                play.Do("click Settings", "call SettingsPanel OnButtonDecline_Clicked");
                Assert.True(Player.I.IsMuteMusic);
                play.Do("click Settings", "call SettingsPanel OnButtonMusic_Clicked");
                Assert.Equal(100, Player.I.MusicVolume);
            }
        }

        [Fact]
        public void ModePanelChangesTheModeOutsideALevel()
        {
            using (var play = new Play())
            {
                NewProfile(play, "Bob");
                play.Do("click Settings", "call SettingsPanel OnButtonMode_Clicked");
                Assert.Contains("Windows: ModePanel", play.Show());
                play.Do("call ModePanel OnFlagEasyClick");
                Assert.Equal(GameMode.easyMode, Player.I.SelectedGameMode);
                play.Do("call ModePanel OnBtnOkClick");
                Assert.Contains("Windows: SettingsPanel", play.Show());
            }
        }

        [Fact]
        public void QuitAsksThenSavesAndQuitsOrCloses()
        {
            using (var play = new Play())
            {
                NewProfile(play, "Bob");
                play.Do("click Quit", "call ConfirmPanel OnButtonClick_No");
                Assert.Contains("Windows: none", play.Show());
                Assert.False(Engine.QuitRequested);
                File.Delete(Player.SavePath);
                play.Do("click Quit", "call ConfirmPanel OnButtonClick_Yes");
                Assert.True(Engine.QuitRequested);
                Assert.True(File.Exists(Player.SavePath));
            }
        }

        [Fact]
        public void PlayGoesToTheStartComicsFirstThenToTheMap()
        {
            using (var play = new Play())
            {
                NewProfile(play, "Bob");
                play.Do("click Play", "wait 1");
                Assert.Equal("StartComics", Engine.SceneName);
                Assert.Equal(1, Player.I.comicsShowed[0]);
                play.Do("load MainMenu", "click Play", "wait 1");
                Assert.Equal("MetaMap", Engine.SceneName);
            }
        }
    }
}
