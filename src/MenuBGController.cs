/*
 * Switches the menu title and the panel's position and scale between a narrow and a wide screen
 * layout. It does this once at start and again whenever ChangeBG is called through the static
 * Instance.
 */
using UnityEngine;

public class MenuBGController : MonoBehaviour
{
	public GameObject Title34;
	public GameObject Title169;
	public Transform MenuPanel;
	public Transform ExtrasBtn;

	public static MenuBGController Instance;
	void Awake()
	{
		Instance = this;
	}
	// Use this for initialization
	void Start()
	{
		ChangeBG();
	}

	public void ChangeBG()
	{
		// An aspect of 1.33 (4:3) picks Title34 and scale 1; an aspect of 1.78 (16:9) picks
		// Title169 and scale 1.1.
		if (Camera.main.aspect < 1.5f)
		{
			Title34.SetActive(true);
			Title169.SetActive(false);
			MenuPanel.position = new Vector3(670, 143, MenuPanel.position.z);
			MenuPanel.localScale = new Vector3(1f, 1f, 1);
		}
		else
		{
			Title34.SetActive(false);
			Title169.SetActive(true);
			MenuPanel.position = new Vector3(940, 190, MenuPanel.position.z);
			MenuPanel.localScale = new Vector3(1.1f, 1.1f, 1);
		}
	}

	void OnDestroy()
	{
		Instance = null;
	}
}
