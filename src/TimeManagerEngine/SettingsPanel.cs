/*
 * Settings window. On show it snapshots the player's volumes, fullscreen and cursor settings.
 * Slider, mute and cursor changes are written to Player at once. Fullscreen is only staged in
 * _isFullScreen until OK. Decline restores the snapshot and saves, while OK commits the staged
 * fullscreen and saves. Both then close the window or return to the pause window depending on the
 * loaded scene.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class SettingsPanel : wqWindowCustomClip
    {	
    	
    	public tk2dSpriteButton soundButton;
        public tk2dSpriteButton musicButton;
        public tk2dUIScrollbar soundSlider;
        public tk2dUIScrollbar musicSlider;
        public tk2dUIToggleButton fullScreenToggle;
        public tk2dUIToggleButton systemCursorToggle;
        public tk2dSprite SoundLight;
        public tk2dSprite MusicLight;
        public tk2dFilledSprite SoundFill;
        public tk2dFilledSprite MusicFill;


        /// <summary>
        /// Values captured in OnStartShow that Decline restores.
        /// </summary>
        private int soundVolumeCachedValue;
        private int musicVolumeCachedValue;
        private bool fullscreenCachedValue;
        private bool systemCursorCachedValue;

        /// <summary>
        /// Staged fullscreen choice. The toggle changes only this field, and OK writes it to
        /// Player.
        /// </summary>
        private bool _isFullScreen = false;

        protected override void OnStartShow()
        {
            base.OnStartShow();

            // On Android and iOS the fullscreen and cursor toggles are hidden, and their cached
            // values are not reloaded from Player.
            if (Application.platform == RuntimePlatform.Android 
                || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                fullScreenToggle.gameObject.SetActive(false);
                systemCursorToggle.gameObject.SetActive(false);	
            }
            else {

                fullscreenCachedValue = Player.Instance.Fullscreen;
                fullScreenToggle.IsOn = fullscreenCachedValue;

                systemCursorCachedValue = Player.Instance.SystemCursor;
                systemCursorToggle.IsOn = systemCursorCachedValue;
            }

            soundVolumeCachedValue = Player.Instance.SoundVolume;
            musicVolumeCachedValue = Player.Instance.MusicVolume;

            UpdateIcons();
            UpdateScrollbars();

            // Staging starts equal to the cached value, so OK sees no change unless the toggle is
            // flipped.
            _isFullScreen = fullscreenCachedValue;
        }

        public void OnSliderSound_ValueChanged(tk2dUIScrollbar soundScrollbar)
        {
    		// The 0..1 slider maps to a 0..100 integer. For example, 0.374 rounds to 37.
    		Player.Instance.SoundVolume = (int)Mathf.Round(soundScrollbar.Value * 100);
            SoundFill.fillValue = soundScrollbar.Value;
            SoundFill.ForceBuild();
            UpdateIcons();
        }

        public void OnSliderMusic_ValueChanged(tk2dUIScrollbar musicScrollbar)
        {
            Debug.Log("OnSliderMusic_ValueChanged");
            Player.Instance.MusicVolume = (int)Mathf.Round(musicScrollbar.Value * 100);
            MusicFill.fillValue = musicScrollbar.Value;
            MusicFill.ForceBuild();
            UpdateIcons();
        }

        public void OnToggleFullscreen_Toggle(tk2dUIToggleButton fullscreenToggleButton)
        {
            _isFullScreen = fullscreenToggleButton.IsOn;
        }

        public void OnToggleSystemCursor_Changed(tk2dUIToggleButton systemCursorToggleButton)
        {
            Player.Instance.SystemCursor = systemCursorToggleButton.IsOn;

            // Turning on the system cursor clears the custom cursor with a null texture. Turning
            // it off applies the project cursor texture with its hotspot at the texture's origin.
            if (Player.Instance.SystemCursor)
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);                 
            else 
                Cursor.SetCursor(ProjectSettings.I.cursorTexture, Vector2.zero, CursorMode.Auto);                       
        }

    	public void OnButtonSound_Clicked()
        {
            Player.Instance.IsMuteSound = !Player.Instance.IsMuteSound;
            UpdateIcons();
            UpdateScrollbars();
        }

        public void OnButtonMusic_Clicked()
        {
            Player.Instance.IsMuteMusic = !Player.Instance.IsMuteMusic;
            UpdateIcons();
            UpdateScrollbars();
        }

        public void OnButtonDecline_Clicked()
        {
            Player.Instance.SoundVolume = soundVolumeCachedValue;
            Player.Instance.MusicVolume = musicVolumeCachedValue;
            Player.Instance.Fullscreen = fullscreenCachedValue;
            // The toggle is reset and the handler called directly so the restored cursor choice is
            // applied at once.
            systemCursorToggle.IsOn = systemCursorCachedValue;
            OnToggleSystemCursor_Changed(systemCursorToggle);

            // Declining also saves, so the restored values are persisted.
            Player.Instance.Save();

            if (Application.loadedLevelName.Equals("MainMenu"))
            {
                wqSingleWindowManager.Instance.wndManager.HideWnd(this);
            }
            else
            {
                wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PausePanel");
            }
        }

        public void OnButtonOk_Clicked()
        {        
            // Player's fullscreen is written only when the staged value differs from the value
            // captured on show.
            if (_isFullScreen != fullscreenCachedValue)
            {
                Player.Instance.Fullscreen = _isFullScreen;
            }
            Player.Instance.Save();

            // In the main menu, a changed fullscreen setting reloads the MainMenu scene.
            if (Application.loadedLevelName.Equals("MainMenu") && (_isFullScreen != fullscreenCachedValue))
            {
                Application.LoadLevel("MainMenu");
            }

            if (Application.loadedLevelName.Equals("MetaMap"))
            {
            }

            // In the menu and map scenes the window just closes. In other scenes it switches back
            // to PausePanel.
            if (Application.loadedLevelName.Equals("MetaMap") 
                || Application.loadedLevelName.Equals("MainMenu"))
            {
                wqSingleWindowManager.Instance.wndManager.HideWnd(this);                
            }
            else
            {
                wqSingleWindowManager.Instance.wndManager.ChangeWndTo("PausePanel");            
            }
        }

    	public void OnButtonCredits_Clicked()
        {
    		m_ShowCreditsEvent.Invoke();
        }
        public void OnButtonMode_Clicked()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("ModePanel");
        }

        private void UpdateScrollbars()
        {
            // Volumes 0..100 map back to slider values. For example, 37 becomes 0.37, and the fill
            // sprites are rebuilt to match.
            soundSlider.Value = Player.Instance.SoundVolume / 100f;
            musicSlider.Value = Player.Instance.MusicVolume / 100f;
            SoundFill.fillValue = soundSlider.Value;
            SoundFill.ForceBuild();
            MusicFill.fillValue = musicSlider.Value;
            MusicFill.ForceBuild();

            Debug.Log("Player.Instance.SoundVolume -  " + Player.Instance.MusicVolume);
            Debug.Log("soundSlider.Value -  " + musicSlider.Value);
            Debug.Log("SoundFill.fillValue -  " + MusicFill.fillValue);
        }

        private void UpdateIcons()
        {
            // A muted channel shows its button in the off state.
            soundButton.ButtonState = Player.Instance.IsMuteSound ? tk2dSpriteButton.eButtonState.kOff : tk2dSpriteButton.eButtonState.kOn;
            musicButton.ButtonState = Player.Instance.IsMuteMusic ? tk2dSpriteButton.eButtonState.kOff : tk2dSpriteButton.eButtonState.kOn;
        }
    	
    	/// <summary>
    	/// Raised by the Credits button. What it opens depends on the listeners assigned to it.
    	/// </summary>
    	public UnityEngine.Events.UnityEvent m_ShowCreditsEvent;
    }
}
