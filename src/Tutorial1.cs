/*
 * Drives a tutorial in which a worker's trips home and a farm's production both move the steps
 * forward. Start polls every frame until a House and a Farm exist, takes the house's first worker,
 * and starts watching the farm. An item click subscribes once to the worker's return event. Each
 * return unsubscribes again and advances, unless it is the second return and the farm is not
 * finished yet. In that case, WaitForFarmProdactionComplate advances when production ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

public class Tutorial1 : TutorialImplementation
{
    bool                        cachedWorkerEventAssociated = false;

    private House               cachedHouse;
    private Worker              cachedWorker;
    private Farm                cachedFarm;
    public bool                 _farmProdactionCompleted;
    int returnedToHomeCount;

    private IEnumerator Start()
    {
        cachedHouse = null;
        while(cachedHouse == null)
        {
            yield return null;
            cachedHouse = FindObjectOfType<House>();            
        }

        while (cachedFarm == null)
        {
            yield return null;
            cachedFarm = FindObjectOfType<Farm>();
        }

        // Assumes the house has at least one worker, and that the first one is a Worker.
        cachedWorker = cachedHouse.workers[0] as Worker;

        StartCoroutine(WaitForFarmProdactionComplate());
    }

  
    void OnItem_Clicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);

        // The flag stops repeated clicks from subscribing the same handler twice, which would run
        // Next twice for one return.
        if (!cachedWorkerEventAssociated)
        {
            cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
            cachedWorkerEventAssociated = true;
        }

        HideCurrent();
    }

    void HandleWorkerReturnedHome()
    {
        returnedToHomeCount++;

        cachedWorkerEventAssociated = false;
        cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;

        // On the second return, advancing waits for the farm. Any other return advances straight
        // away.
        if (returnedToHomeCount == 2 && !_farmProdactionCompleted)
            return;

        Next();
    }

    private IEnumerator WaitForFarmProdactionComplate()
    {
        while (!cachedFarm.productionCompleted)
            yield return null;

        _farmProdactionCompleted = true;

        // Advances only if exactly two returns have been counted, which covers the case that the
        // second return did not.
        if (returnedToHomeCount == 2)
            Next();
    }
}
