/*
 * Lays out the shown task rows one under another.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class TaskGrid : MonoBehaviour
	{
		public float rowHeight = 40f;

		public void BuidGridOnEditor ()
		{
			float y = 0;
			foreach (Transform row in transform)
			{
				if (!row.gameObject.activeSelf)
				{
					continue;
				}
				var pos = row.localPosition;
				pos.y = y;
				row.localPosition = pos;
				y -= rowHeight;
			}
		}
	}
}
