/*
 * Restore hides the damaged sprite and disables its collider, then shows RestoreObj's renderer and
 * sets isRestore.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class RestoringBuilding : BaseBuilding {

		[HideInInspector]
		public bool isRestore;
		public GameObject RestoreObj;

		public void Restore() {
			spriteObject.GetComponent<Renderer>().enabled = false;
			spriteObject.GetComponent<Collider>().enabled = false;
			RestoreObj.GetComponent<Renderer>().enabled = true;
			isRestore = true;
		}
	}
}
