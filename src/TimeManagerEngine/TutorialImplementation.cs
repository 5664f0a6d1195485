/*
 * A level's tutorial: its steps are shown one at a time (Launch shows the first, Next the
 * following one, HideCurrent hides the shown one), and a click on a step's button goes on to the
 * map object beneath it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class TutorialImplementation : MonoBehaviour
	{
		public int level;
		public List<GameObject> steps = new List<GameObject>();

		int currentStep = -1;

		public int CurrentStep { get { return currentStep; } }

		public virtual void Launch ()
		{
			foreach (var step in steps)
			{
				step.SetActive(false);
			}
			currentStep = -1;
			Next();
		}

		public void Next ()
		{
			HideCurrent();
			currentStep++;
			if (CurrentStep < steps.Count)
			{
				steps[CurrentStep].SetActive(true);
			}
		}

		public void HideCurrent ()
		{
			if (CurrentStep >= 0 && CurrentStep < steps.Count)
			{
				steps[CurrentStep].SetActive(false);
			}
		}

		protected void ObjButton_Clicked (tk2dUIItem item)
		{
			var pos = item.transform.position;
			var obj = ObjectsManager.I.objectsList.OfType<BaseMapObject>().Where(a => a != null && !a.IsDeInited)
				.OrderBy(a => new Vector2(a.transform.position.x - pos.x, a.transform.position.y - pos.y).sqrMagnitude).FirstOrDefault();
			if (obj != null)
			{
				GameLogicManager.I.SelectObject(obj);
			}
		}
	}
}
