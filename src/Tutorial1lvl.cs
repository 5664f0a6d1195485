/*
 * Runs a tutorial whose steps move forward on worker returns, on clicks, and on a meeting point
 * between the player and the farm. Start waits for a House and a Farm to exist, takes the house's
 * first worker, and starts watching farm production. An item click subscribes once to the worker's
 * return event, and every return advances one step. The step before the farm advances only after
 * both OnItemClickedBeforeFerm has run and production has completed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

public class Tutorial1lvl : TutorialImplementation
{
    bool                        cachedWorkerEventAssociated = false;
    
    private House               cachedHouse;
    private Worker              cachedWorker;
    bool                        _canGoToFerm;
    private Farm                cachedFarm;
    public bool                 _farmProdactionCompleted;

    private IEnumerator Start()
    {
        cachedHouse = null;
        while (cachedHouse == null)
        {
            yield return null;
            cachedHouse = FindObjectOfType<House>();
        }

        while (cachedFarm == null)
        {
            yield return null;
            cachedFarm = FindObjectOfType<Farm>();
        }

        cachedWorker = cachedHouse.workers[0] as Worker;

        StartCoroutine(WaitForFarmProdactionComplate());
    }

    void OnItem_Clicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);

        // The flag stops repeated clicks from subscribing the handler twice, which would advance
        // two steps for one return.
        if (!cachedWorkerEventAssociated)
        {
            cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
            cachedWorkerEventAssociated = true;
        }

        HideCurrent();
    }

    /// <summary>
    /// The last step is only a click, and it advances directly.
    /// </summary>
    void OnFinalItem_Clicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);
        Next();
    }

    void HandleWorkerReturnedHome()
    {        

        // Unsubscribes right away, so a later return only advances after the next item click
        // subscribes again.
        cachedWorkerEventAssociated = false;
        cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;

        Next();
    }

    void OnItemClickedBeforeFerm(tk2dUIItem item)
    {
        // Whichever comes last, this click or the end of production, calls Next. The other one
        // only sets its flag.
        _canGoToFerm = true;
        HideCurrent();

        if (_farmProdactionCompleted)
            Next();
    }

    private IEnumerator WaitForFarmProdactionComplate()
    {
        while (!cachedFarm.productionCompleted)
            yield return null;

        _farmProdactionCompleted = true;
        
        // Covers the case where the click came first.
        if(_canGoToFerm)
            Next();
    }
}
