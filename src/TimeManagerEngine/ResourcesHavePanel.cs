/*
 * Shows the player's food, wood, stone and gem counts. It draws them once in Start and again on
 * each resources-changed event from Player, and unsubscribes on destroy.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class ResourcesHavePanel : MonoBehaviour 
	{
		public tk2dTextMesh valueFood;
		public tk2dTextMesh valueWood;
		public tk2dTextMesh valueStone;
		public tk2dTextMesh valueGem;

		void Start() 
		{
			Player.Instance.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;

			Handleevent_resourcesAmountChanged( Player.Instance.ResourcesHave );
		}

		void OnDestroy() 
		{
			// Player may already be gone when this object is destroyed, so the handler is removed
			// only while it still exists.
			if (Player.Instance != null)
			{
				Player.Instance.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
			}
		}

		void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
		{
			valueFood.text = obj.food.ToString() ;
			valueWood.text = obj.wood.ToString() ;
			valueStone.text = obj.stone.ToString() ;
			valueGem.text = obj.gem.ToString() ;


			valueFood.Commit();
			valueWood.Commit();
			valueStone.Commit();
			valueGem.Commit();
		}
	}
}
