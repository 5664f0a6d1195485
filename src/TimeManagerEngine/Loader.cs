/*
 * The Loader scene's script: every scene change goes through it to Player.NextScene.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class Loader : MonoBehaviour
	{
		void Start ()
		{
			Application.LoadLevel(Player.I.NextScene);
		}
	}
}
