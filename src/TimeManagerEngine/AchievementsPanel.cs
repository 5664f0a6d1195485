/*
 * Achievement window that places its OK button near the screen's top-right corner when shown. It
 * hides the description popup both when it opens and when it closes.
 */
using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class AchievementsPanel : wqWindowCustomClip {

	public Transform ButtonOk;

    protected override void OnStartShow()
    {
        base.OnStartShow();
        // X is half the visible width in native units (native height times aspect) minus 200, and
        // Y is half the native height minus 100. For example, height 768 at 16:9 gives about (483,
        // 284, -5).
        ButtonOk.localPosition = new Vector3( tk2dCamera.Instance.NativeResolution.y * Camera.main.aspect * 0.5f - 200,
            tk2dCamera.Instance.NativeResolution.y * 0.5f - 100, -5 );
        AchievementDescription.Instance.Hide();
    }

    public void OnButtonOk_Clicked () {
            AchievementDescription.Instance.Hide();
        wqSingleWindowManager.Instance.wndManager.HideWnd(this, true, false);
        }
    }
    }
