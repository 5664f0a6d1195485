/*
 * Places the object at one of two inspector-set XY positions, chosen by screen aspect ratio, and
 * keeps its Z.
 */
using UnityEngine;

public class AnchorPositionCorector : MonoBehaviour 
{
    public Vector2 Pos16_9;
    public Vector2 Pos4_3;
	// Use this for initialization
	void Start () 
    {
        // An aspect below 1.5, such as 4:3 (1.33), takes Pos4_3; 16:9 (1.78) takes Pos16_9.
        if (Camera.main.aspect < 1.5f)
        {
            transform.position = new Vector3(Pos4_3.x, Pos4_3.y, transform.position.z);
        }
        else
            transform.position = new Vector3(Pos16_9.x, Pos16_9.y, transform.position.z);
	}
}
