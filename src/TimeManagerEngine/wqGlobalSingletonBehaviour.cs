/*
 * One instance for the whole game, kept across scene loads. A second copy, made when the first
 * scene is loaded again, removes itself.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public abstract class wqGlobalSingletonBehaviour<T> : MonoBehaviour where T : wqGlobalSingletonBehaviour<T>
	{
		public static T I { get; private set; }
		public static T Instance { get { return I; } }

		void Awake ()
		{
			if (I != null && I != this)
			{
				Destroy(gameObject);
				return;
			}
			I = (T)this;
			DontDestroyOnLoad(this);
			DoAwake();
		}

		void OnDestroy ()
		{
			if (I == this)
			{
				DoDestroy();
				I = null;
			}
		}

		public virtual void DoAwake () { }

		public virtual void DoDestroy () { }
	}
}
