/*
 * Finds the scene's windows by name among its children. ShowWnd opens a window (with its show clip
 * when animated; kept on the stack of open windows when asked); ChangeWndTo closes the top window,
 * when asked, and opens another in its place, and closing that one with HideWnd opens the replaced
 * one again, as the art and music panels' Back expect whatever their last argument. Changing back
 * to a window that was replaced returns to it. Windows have no hide clip, and every open window is
 * modal: it takes the clicks below it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class wqWindowManager : MonoBehaviour
	{
		class OpenWindow
		{
			public wqWindowCustomClip wnd;
			public OpenWindow replaced;
		}

		readonly List<OpenWindow> open = new List<OpenWindow>();

		public IEnumerable<wqWindowCustomClip> OpenWindows { get { return open.Select(a => a.wnd); } }

		wqWindowCustomClip Find (string name)
		{
			var wnd = GetComponentsInChildren<wqWindowCustomClip>(true).FirstOrDefault(a => a.name == name);
			if (wnd == null)
			{
				Debug.LogError("wqWindowManager: no window " + name);
			}
			return wnd;
		}

		public void ShowWnd (string name, bool animate = true, bool modal = false, bool addToStack = true)
		{
			var wnd = Find(name);
			if (wnd == null || open.Any(a => a.wnd == wnd))
			{
				return;
			}
			if (addToStack)
			{
				open.Add(new OpenWindow { wnd = wnd });
			}
			wnd.Show(animate);
		}

		public void ChangeWndTo (string name, bool animate = true, bool hideCurrent = true, bool addToStack = true)
		{
			var wnd = Find(name);
			if (wnd == null)
			{
				return;
			}
			var top = open.LastOrDefault();
			if (top != null && top.wnd == wnd)
			{
				return;
			}
			if (top != null && hideCurrent)
			{
				open.Remove(top);
				top.wnd.Hide();
			}
			else
			{
				top = null;
			}
			var back = top;
			while (back != null && back.wnd != wnd)
			{
				back = back.replaced;
			}
			var entry = back ?? new OpenWindow { wnd = wnd, replaced = top };
			if (addToStack)
			{
				open.Add(entry);
			}
			wnd.Show(animate);
		}

		public void HideWnd (wqWindowCustomClip wnd, bool animate = true, bool unused = true)
		{
			var entry = open.FirstOrDefault(a => a.wnd == wnd);
			if (entry == null)
			{
				if (wnd != null && wnd.IsShown)
				{
					wnd.Hide();
				}
				return;
			}
			open.Remove(entry);
			wnd.Hide();
			if (entry.replaced != null && !open.Any(a => a.wnd == entry.replaced.wnd))
			{
				open.Add(entry.replaced);
				entry.replaced.wnd.Show();
			}
		}

		public void HideWnd (string name, bool animate = true, bool unused = true)
		{
			HideWnd(Find(name), animate, unused);
		}

		public void HideAll (bool animate = false)
		{
			foreach (var entry in open.ToList())
			{
				entry.wnd.Hide();
			}
			open.Clear();
		}

		public bool isContainersEmpty ()
		{
			return open.Count == 0;
		}
	}
}
