/*
 * A note object whose panel shows the text for the current level and remembers the worker, so that
 * OnClick can call that worker's OnArcherStand.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class PaperWithNotes : BaseMapObject {
		public GameObject Panel;
		public tk2dTextMesh TextRef;
		Worker Unit;

		public void ShowPanel(Worker unit) {
			Unit = unit;
			TextRef.text = LocalizationManager.GetLocalizedString("PaperWithNotesText_" + Player.I.CurrentLevel) + "";
			Panel.SetActive(true);
		}

		public void OnClick() {
			Unit.OnArcherStand();
		}
	}
}
