/*
 * A magic tree building whose Restore sets isRestore and plays its Animation. Init only runs the
 * base setup.
 */
using System;

using UnityEngine;

using Random = UnityEngine.Random;

namespace TimeManagerEngine
{
	public class MagicTree : BaseBuilding {

		[HideInInspector]
		public bool isRestore;

		public Animation m_Animator;

		public override void Init(ObjectType objType) {
			base.Init(objType);

		}

		public void Restore() {
			isRestore = true;
			m_Animator.Play();
		}
	}
}
