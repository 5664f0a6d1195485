using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>A popup's size, to keep it on the screen.</summary>
	public class PanelSize : MonoBehaviour
	{
		public Vector2 BaseSize = new Vector2(200, 100);
	}
}
