/*
 * Restore hides the damaged sprite, shows RestoreObj's renderer and sets isRestore, leaving the
 * sprite's collider as it was.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Ship : BaseBuilding {

		[HideInInspector]
		public bool isRestore;
		public GameObject RestoreObj;

		public void Restore() {
			spriteObject.GetComponent<Renderer>().enabled = false;
			RestoreObj.GetComponent<Renderer>().enabled = true;
			isRestore = true;
		}
	}
}
