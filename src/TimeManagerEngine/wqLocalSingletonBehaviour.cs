/*
 * One instance a scene, destroyed with it. Awake registers the instance (I, Instance, Inited) and
 * then calls DoAwake; OnDestroy calls DoDestroy, whose base clears the registration.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public abstract class wqLocalSingletonBehaviour<T> : MonoBehaviour where T : wqLocalSingletonBehaviour<T>
	{
		public static T I { get; private set; }
		public static T Instance { get { return I; } }
		public static bool Inited { get; private set; }

		void Awake ()
		{
			I = (T)this;
			Inited = true;
			DoAwake();
		}

		void OnDestroy ()
		{
			DoDestroy();
		}

		public virtual void DoAwake () { }

		public virtual void DoDestroy ()
		{
			if (I == this)
			{
				I = null;
				Inited = false;
			}
		}
	}
}
