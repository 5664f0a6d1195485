/*
 * Only holds icon views, value text meshes and a panel size.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class NoResourcesPanel : MonoBehaviour
	{
		public GameIconView[] icon;
		public tk2dTextMesh[] textValue;

		public Vector2 PanelSise;
	}
}
