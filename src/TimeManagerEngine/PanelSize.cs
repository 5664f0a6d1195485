/*
 * A popup's size, to keep it on the screen.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class PanelSize : MonoBehaviour
	{
		public Vector2 BaseSize = new Vector2(200, 100);
	}
}
