/*
 * One sketch of the art gallery.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Sketche : MonoBehaviour
	{
		public GameObject picture;

		public void OpenSketch ()
		{
			gameObject.SetActive(true);
			if (picture != null)
			{
				picture.SetActive(true);
			}
		}

		public void CloseSketch ()
		{
			if (picture != null)
			{
				picture.SetActive(false);
			}
		}

		/// <summary>
		/// Hides the picture before the sketch itself, so the picture stays off until OpenSketch
		/// turns both on again.
		/// </summary>
		public void DeactivateGO ()
		{
			CloseSketch();
			gameObject.SetActive(false);
		}
	}
}
