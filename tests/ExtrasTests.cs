/*
 * Exercises the main menu's extras through a scripted Play session: string lookup and guide data,
 * the music, art, credits and strategy guide panels, the trophies panel and the menu scene's own
 * scripts. Each test creates a Play and drives it with text commands such as click, wait, call and
 * load through Do. It then checks either the text summary returned by Show or objects fetched with
 * Play.Get and Play.Find. Every Play is disposed at the end of its using block, and most tests
 * first go through WithProfile so the menus are opened with a named player.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TimeManagerEngine;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class ExtrasTests
    {
        /// <summary>
        /// Types a player name into the new-player input and confirms it, returning a session that
        /// already has a profile; the caller owns and must dispose it.
        /// </summary>
        static Play WithProfile()
        {
            var play = new Play();
            play.Do("call NameInput set_Text Bob", "click NewPlayerOk");
            return play;
        }

        [Fact]
        public void TextsComeFromTheStringsFileAndMissingKeysAnswerThemselves()
        {
            // The header string takes the level number as a format argument, so 7 fills its
            // placeholder; a key absent from the strings file comes back unchanged as its own
            // text.
            Assert.Equal("Level 7 goals", string.Format(LocalizationManager.GetLocalizedString("goal_txt_header"), 7));
            Assert.Equal("no_such_key", LocalizationManager.GetLocalizedString("no_such_key"));
            // Guide data for level 1 holds its three tasks in this order and exactly two hints.
            var guide = new StrategyGuideStructure(1);
            Assert.Equal(new[] { "Gather 10 food", "Remove the stone", "Build a mill" }, guide.SGTasks);
            Assert.Equal(2, guide.SGHints.Count);
        }

        [Fact]
        public void MusicPanelPlaysEachTrackAndASecondClickStopsIt()
        {
            using (var play = WithProfile())
            {
                play.Do("click Extras", "click ExtrasMusic", "click Song2", "wait 3");
                Assert.Contains("Music: music_comics", play.Show());
                Assert.Equal("stop", Play.Get<tk2dSprite>("SongIcon2").CurrentSprite.name);
                // A second click on the same song returns to the menu track and flips that song's
                // icon back from stop to play.
                play.Do("click Song2", "wait 3");
                Assert.Contains("Music: music_main_menu", play.Show());
                Assert.Equal("play", Play.Get<tk2dSprite>("SongIcon2").CurrentSprite.name);
                play.Do("click MusicBack");
                Assert.Contains("Windows: ExtrasPanel", play.Show());
            }
        }

        [Fact]
        public void ArtPanelStepsThroughTheSketchesAndCreditsShowTheCopyrightThenLeadBackToTheExtras()
        {
            using (var play = WithProfile())
            {
                // The art panel opens on the first sketch.
                play.Do("click Extras", "click ExtrasArt");
                Assert.True(Play.Find("SketchPicture1").activeInHierarchy);
                // Whether ArtLeft on the first sketch stays put or wraps, one left followed by
                // three rights ends on sketch 3, and only that picture stays active.
                play.Do("click ArtLeft", "click ArtRight", "click ArtRight", "click ArtRight");
                Assert.True(Play.Find("SketchPicture3").activeInHierarchy);
                Assert.False(Play.Find("SketchPicture2").activeSelf);
                // Leaving the art panel hides the sketch that was showing.
                play.Do("click ArtBack");
                Assert.False(Play.Find("Sketch3").activeSelf);
                Assert.Contains("Windows: ExtrasPanel", play.Show());
                play.Do("click ExtrasCredits");
                Assert.Contains(ProjectSettings.I.copyright, play.Show());
                play.Do("click CreditsOk");
                Assert.Contains("Windows: SettingsPanel", play.Show());
                play.Do("click SettingsOk");
                Assert.Contains("Windows: ExtrasPanel", play.Show());
            }
        }

        [Fact]
        public void TheGuideShowsALevelAndStaysWithinTheOpenLevels()
        {
            using (var play = WithProfile())
            {
                // With a new profile only level 1 is open, so both arrow buttons are disabled, and
                // of the 60 level panels only the first accepts clicks.
                play.Do("click Extras", "click ExtrasGuide");
                var shown = play.Show();
                Assert.Contains("GuideLevel: Level 1", shown);
                Assert.Contains("GuideTime: Time: 2:00, 3:00, 4:00", shown);
                Assert.Contains("HintText: Clear the stone before building the mill behind it.", shown);
                // The guide screenshot for the level is checked by its texture width of 160.
                Assert.Equal(160, Play.Get<UnityEngine.UI.Image>("GuideScreen").sprite.texture.width);
                Assert.False(Play.Get<UnityEngine.UI.Button>("GuideLeft").interactable);
                Assert.False(Play.Get<UnityEngine.UI.Button>("GuideRight").interactable);
                var menu = Play.Get<SGLevelsMenu>("GuideLevelsMenu");
                Assert.Equal(60, menu.LevelPanels.Count);
                Assert.True(menu.LevelPanels[0].GetComponent<UnityEngine.UI.Button>().interactable);
                Assert.False(menu.LevelPanels[1].GetComponent<UnityEngine.UI.Button>().interactable);
                // The open level is raised to 3 before the levels menu is reopened; choosing the
                // first panel still shows Level 1.
                Player.I.MaxAvailableLevel = 3;
                play.Do("click GuideLevels");
                menu.LevelPanels[0].OnClick();
                Assert.Equal("Level 1", menu.LevelPanels[0].LevelTextRef.text);
                Assert.Contains("GuideLevel: Level 1", play.Show());

                // Selecting the second hint shows its frame group, hides the first group and
                // clears the first hint's selection.
                var hints = HintPanelController.Instance.HintElements;
                hints[1].OnPointerClick(null);
                Assert.True(Play.Find("GuideFrameGroup2").activeSelf);
                Assert.False(Play.Find("GuideFrameGroup1").activeSelf);
                Assert.False(hints[0].IsSelected);
                // Zoom scales the guide screen to 3 on x, and closing hides the whole guide.
                play.Do("click GuideZoom");
                Assert.Equal(3f, Play.Find("GuideScreen").transform.localScale.x);
                play.Do("click GuideClose");
                Assert.False(Play.Find("StrategyGuide").activeSelf);
            }
        }

        [Fact]
        public void TheGuideInALevelResumesTheGameWhenClosed()
        {
            using (var play = new Play())
            {
                // The guide flag is switched on after the level starts and the guide is opened
                // from the pause menu; the game clock stays at 0 while the guide is open and
                // returns to 1 once it closes.
                play.StartLevel();
                ProjectSettings.I.IsStrategyGuideEnabled = true;
                play.Do("click Pause", "click PauseGuide");
                Assert.True(Play.Find("StrategyGuide").activeSelf);
                Assert.Equal(0f, AppTimer.I.gameTimeScale);
                play.Do("click GuideClose");
                Assert.Equal(1f, AppTimer.I.gameTimeScale);
            }
        }

        [Fact]
        public void TheTrophiesPanelShowsEachTrophyAndItsDescription()
        {
            using (var play = WithProfile())
            {
                // Marks Expert5 as earned before opening the panel: an earned trophy uses its own
                // sprite name, an unearned one the name with a _dis suffix.
                Player.I.achievements[(int)AchievementType.Expert5] = 1;
                play.Do("click Trophies");
                Assert.Equal("Expert5", Play.Get<AchievementElement>("Trophy_Expert5").trophieSprite.CurrentSprite.name);
                Assert.Equal("Expert13_dis", Play.Get<AchievementElement>("Trophy_Expert13").trophieSprite.CurrentSprite.name);
                play.Do("click Trophy_Expert5");
                var shown = play.Show();
                Assert.Contains("AchievementTitle: Expert", shown);
                Assert.Contains("AchievementBody: Finish 5 levels with three stars.", shown);
                // Do returns the summary when its last command is show, so the second trophy's
                // title is read in a single call.
                Assert.Contains("AchievementTitle: Old mine", play.Do("click Trophy_OldMine", "show"));
                // The trophies Ok closes every window and hides the description panel.
                play.Do("click AchievementsOk");
                Assert.Contains("Windows: none", play.Show());
                Assert.False(Play.Find("AchievementPanel").activeSelf);
            }
        }

        [Fact]
        public void TheMenusSceneScriptsSetThemselvesUp()
        {
            using (var play = WithProfile())
            {
                // At the screen size these tests run with, scene setup picks the 16x9 background
                // sprite, places the corner buttons and menu panel, and hides the render
                // background.
                var logo = Play.Get<SpriteRenderer>("Logo");
                Assert.Equal(64, logo.sprite.texture.width);
                Assert.True(Play.Find("Sprite16x9").activeSelf);
                Assert.False(Play.Find("Sprite4x3").activeSelf);
                Assert.Equal(900f, Play.Find("CornerButtons").transform.position.x);
                Assert.Equal(940f, Play.Find("MenuPanel").transform.position.x);
                Assert.False(Play.Find("RenderBackground").activeSelf);
                var cloud = Play.Find("Cloud1").transform;
                // One second later the cloud has moved 30 units right; the comparison is rounded
                // to whole units.
                float x = cloud.position.x;
                play.Do("wait 1");
                Assert.Equal(x + 30f, cloud.position.x, 0);
                // Switching to profile 1 puts the Sepia post-processing profile on the camera, and
                // the sepia effect blits with a material of the same name.
                play.Do("call PostEffects SwitchProfile 1");
                Assert.Equal("Sepia", Object.FindObjectOfType<UnityEngine.PostProcessing.PostProcessingBehaviour>().profile.name);
                var target = new RenderTexture();
                Object.FindObjectOfType<SepiaCameraEffect>().OnRenderImage(new RenderTexture(), target);
                Assert.Equal("Sepia", target.blitMaterial.name);
                // AnimatorEvents keeps its UnityEvents in private fields, so reflection attaches a
                // listener to each one to record which events fire and in what order.
                var events = Play.Get<AnimatorEvents>("MenuAnimations");
                var heard = new List<string>();
                foreach (var name in new[] { "m_OnStartOpen", "m_OnEndOpen", "m_OnStartClose", "m_OnEndClose" })
                    ((UnityEngine.Events.UnityEvent)typeof(AnimatorEvents).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(events)).AddListener(() => heard.Add(name));
                // Playing the open animation for 0.6 seconds fires only the two open events, start
                // before end.
                Play.Get<Animator>("MenuAnimations").Play("panel_open");
                play.Do("wait 0.6");
                Assert.Equal(new[] { "m_OnStartOpen", "m_OnEndOpen" }, heard);
                // A button click plays the click sound on exactly one audio source.
                play.Do("click Extras");
                Assert.Equal(1, AudioManager.I.GetComponents<AudioSource>().Count(s => s.isPlaying && s.clip.name == "sound_btn_click"));

                // With the extras flag off, reloading the main menu hides the Extras button.
                ProjectSettings.I.IsExstrasEnabled = false;
                play.Do("load MainMenu", "wait 0.1");
                Assert.False(Play.Find("Extras").activeSelf);
            }
        }
    }
}
