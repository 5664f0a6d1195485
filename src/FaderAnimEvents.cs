/*
 * Relays two fader calls to ScenesSwitcherRef, which must be assigned before either call fires.
 */
using UnityEngine;
using TimeManagerEngine;

public class FaderAnimEvents : MonoBehaviour 
{
	public ScenesSwitcher ScenesSwitcherRef;

	public void OnFader () 
	{
		ScenesSwitcherRef.OnFader ();
	}

	public void OnExitFader () 
	{
		ScenesSwitcherRef.ExitScene ();
	}
}
