using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>The Loader scene's script: every scene change goes through it to Player.NextScene.</summary>
	public class Loader : MonoBehaviour
	{
		void Start ()
		{
			Application.LoadLevel(Player.I.NextScene);
		}
	}
}
