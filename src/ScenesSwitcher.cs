/*
 * Steps through an array of comic scene objects on button clicks, using Animator triggers between
 * steps. After the last one it loads the Loader scene with the MetaMap as the next scene.
 */
using UnityEngine;
using TimeManagerEngine;

public class ScenesSwitcher : MonoBehaviour {

    public static ScenesSwitcher Instance;
    private int _sceneIndex = 0;
    public Animator AnimRef;

    public GameObject[] ScenesArr;

    void Start()
    {
        wqGlobalSingletonBehaviour<AudioManager>.I.PlayMusic(AudioClipId.music_comics);
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

	public void OnClick () {
	    // The button stays disabled until OnFader runs, so clicks during a transition do nothing.
	    // With three scenes, clicks move the index to 1, 2, then 3, which fires Exit.
	    GetComponent<UnityEngine.UI.Button>().enabled = false;
        ++_sceneIndex;
        if(_sceneIndex >= ScenesArr.Length)
        {
            AnimRef.SetTrigger("Exit");
        } else
        {
            AnimRef.SetTrigger("Start");
        }
	}

    public void OnFader()
    {
        GetComponent<UnityEngine.UI.Button>().enabled = true;
        ScenesArr[_sceneIndex - 1].SetActive(false);
        ScenesArr[_sceneIndex].SetActive(true);
    }

    public void ExitScene()
    {        
        transform.SetAsFirstSibling();
        Player.I.NextScene = "MetaMap";
        Application.LoadLevel("Loader");
    }
}
