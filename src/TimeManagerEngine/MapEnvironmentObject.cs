/*
 * A map decoration that replays its animation after a random 0 to 2 second delay once the player's
 * highest unlocked level reaches levelNum. It rechecks this whenever the map manager raises
 * OnMapButtonUpdate.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
	public class MapEnvironmentObject : MonoBehaviour
	{
		public int levelNum;
		public GameObject envObject;
		public Animation anim;

		private void Start ()
		{
			wqLocalSingletonBehaviour<MetaMapManager>.Instance.OnMapButtonUpdate += HandleOnMapButtonUpdate;
			HandleOnMapButtonUpdate();

			envObject.SetActive(true);
		}

		private void HandleOnMapButtonUpdate ()
		{
			if (Player.Instance.MaxAvailableLevel >= levelNum && anim != null)
			{
				this.StartCoroutine(EI_AnimDelay());
			}
		}

		IEnumerator EI_AnimDelay()
		{
			anim.Stop();
			yield return new WaitForSeconds(Random.Range(0f, 2f));
			anim.Play();
		}
	}
}
