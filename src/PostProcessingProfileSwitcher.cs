/*
 * Swaps the post-processing profile on PostProcessingBehaviourRef for one picked by index from
 * PostProcessingProfilesArr, reachable through the static Instance that Awake sets.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class PostProcessingProfileSwitcher : MonoBehaviour
{
	public PostProcessingProfile[] PostProcessingProfilesArr;

	public PostProcessingBehaviour PostProcessingBehaviourRef;

	public static PostProcessingProfileSwitcher Instance;

	private void Awake()
	{
		Instance = this;
	}

	public void SwitchProfile(int id)
	{
		PostProcessingBehaviourRef.profile = PostProcessingProfilesArr[id];
	}
}
