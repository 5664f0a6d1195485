/*
 * Start-of-level message window. OK either hides it through the window manager or, when the
 * manager has no containers, turns it off directly and resumes time. OnStartHide also resumes time
 * and starts Timer.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class StartMessage : wqWindowCustomClip
	{
		public TestTimer Timer;

		public void OnButtonOk_Click()
        {
			if (!GameGUIManager.I.windowManager.isContainersEmpty())
			{ 
				wqLocalSingletonBehaviour<GameGUIManager>.Instance.windowManager.HideWnd(this);
				print(".isContainersEmpt");
			}
			else
			{
				this.gameObject.SetActive(false);
				wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1.0f;
				print("NOT.isContainersEmpt");
			}
        }

		protected override void OnStartHide ()
		{
			base.OnStartHide ();
			wqGlobalSingletonBehaviour<AppTimer>.Instance.gameTimeScale = 1.0f;
			Timer.StartTimer();
		}
	}
}
