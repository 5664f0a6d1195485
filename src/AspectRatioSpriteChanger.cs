/*
 * Hides all three background objects, then shows one by camera aspect: below 1.34 index 0, above
 * 1.6 index 2, otherwise index 1 (for example 1.5).
 */
using UnityEngine;

public class AspectRatioSpriteChanger : MonoBehaviour {

	public GameObject[] SpritesArr;

	void Start () {

		SpritesArr[0].SetActive (false);
		SpritesArr[1].SetActive (false);
		SpritesArr[2].SetActive (false);

		if(Camera.main.aspect < 1.34f)
		{
			SpritesArr[0].SetActive (true);
		}
		else if(Camera.main.aspect > 1.6f)
		{
			SpritesArr[2].SetActive (true);
		}
		else
		{
			SpritesArr[1].SetActive (true);
		}
	}
}
