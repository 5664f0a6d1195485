/*
 * After the boosts list has been loaded, shows only the boost buttons whose boost is available and
 * hides the second button in easy mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class BoostsPanel : MonoBehaviour
    {	
    	
    	[SerializeField]
    	private List<UIBoostItem> boostItems;
    	
        IEnumerator Start()
        {        
    		// Start runs as a coroutine and waits frame by frame until BoostsManager has a
    		// non-empty boost list, since item.boost.isAvailable is read right after.
    		while (BoostsManager.I.boosts == null || BoostsManager.I.boosts.Count == 0)
    			yield return null;

        	foreach(UIBoostItem item in boostItems)
    		{
    			item.gameObject.SetActive(item.boost.isAvailable);
    		}

            if (Player.Instance.SelectedGameMode == GameMode.easyMode)
            {
                // In easy mode the second item is hidden even if its boost is available.
                boostItems[1].gameObject.SetActive(false);
            }
        }
    }
}
