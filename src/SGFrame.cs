/*
 * A MonoBehaviour with empty Start and Update methods, adding no behaviour.
 */
using UnityEngine;

public class SGFrame : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	}
}
