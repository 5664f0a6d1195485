/*
 * Two public methods that show or hide this component's object.
 */
using UnityEngine;

public class FrameGruop : MonoBehaviour {

	public void ActivateGroup()
	{
		this.gameObject.SetActive (true);
	}

	public void DeActivateGroup()
	{
		this.gameObject.SetActive (false);
	}
}
