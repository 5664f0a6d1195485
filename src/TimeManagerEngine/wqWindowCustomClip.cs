/*
 * A window that its wqWindowManager shows and hides. Showing activates it, calls OnStartShow and,
 * after the "show" clip of its Animation (at once without one), OnFinishShow; hiding calls
 * OnStartHide and deactivates it.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class wqWindowCustomClip : MonoBehaviour
	{
		public string showClipName = "show";

		protected virtual void Awake () { }

		public bool IsShown { get { return gameObject.activeSelf; } }

		public void Show (bool animate = true)
		{
			gameObject.SetActive(true);
			OnStartShow();
			var anim = GetComponent<Animation>();
			if (animate && anim != null && anim.Play(showClipName))
			{
				StartCoroutine(FinishShow(anim));
			}
			else
			{
				OnFinishShow();
			}
		}

		IEnumerator FinishShow (Animation anim)
		{
			while (anim.isPlaying)
			{
				yield return null;
			}
			OnFinishShow();
		}

		public void Hide ()
		{
			OnStartHide();
			gameObject.SetActive(false);
		}

		protected virtual void OnStartShow () { }

		protected virtual void OnFinishShow () { }

		protected virtual void OnStartHide () { }
	}
}
