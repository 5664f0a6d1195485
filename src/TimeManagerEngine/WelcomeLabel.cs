/*
 * Shows the selected player id in a text label, updates it on each change event, and unsubscribes
 * when destroyed.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class WelcomeLabel : MonoBehaviour
	{
		public tk2dTextMesh label;

		private void Awake ()
		{
			Player.Instance.event_selectedIdChanged += UpdateLabel;
			UpdateLabel(Player.Instance.SelectedId);
		}

		private void OnDestroy ()
		{
			Player.Instance.event_selectedIdChanged -= UpdateLabel;
		}

		private void UpdateLabel (string id)
		{
			label.text = id;
		}
	}
}
