using UnityEngine;
using UnityEngine.Events;
using TimeManagerEngine;

// Панель доп.резделов

namespace TimeManagerEngine
{
    public class ExtrasPanel : wqWindowCustomClip
    {
        public UnityEvent m_ShowCreditsEvent;
        public StrategyGuideController StrategyGuideWindow;

        // По клику на кнопку «Музыка» переходим в плейлист.
        public void OnMusicBtnClick()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("MusicPanel", true, true, true);
        }

        // По клику на кнопку «Картинки» переходим к эскизам.
        public void OnArtBtnClick()
        {
            wqSingleWindowManager.Instance.wndManager.ChangeWndTo("ArtPanel", true, true, true);
        }

        public void OnCloseBtnClick()
        {
            // убираем состояние открытости у текущего окна
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
        }

        public void OnButtonCredits_Clicked() {
            // send event to UI
            m_ShowCreditsEvent.Invoke();
        }

        public void OnButtonStrategyGuide_Clicked() {
            StrategyGuideWindow.Init(Player.I.MaxAvailableLevel);
            wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
        }
    }
}
