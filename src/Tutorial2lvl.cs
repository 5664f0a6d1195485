using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

/// <summary>
/// Runs a tutorial that needs two farms to be chosen before it waits for the worker. Start waits
/// until a House exists and takes its first worker. Each farm click hides its own marker and adds
/// to _fermCount. Only the click that brings the count to 2 subscribes to the worker's return event
/// and hides the step, whichever farm comes last. A later return advances, and the sawmill click
/// advances directly.
/// </summary>
public class Tutorial2lvl : TutorialImplementation
{
    bool cachedWorkerEventAssociated = false;

    private House cachedHouse;
    private Worker cachedWorker;
    int returnedToHomeCount;
    int _fermCount;
    public GameObject Ferm1;
    public GameObject Ferm2;

    private IEnumerator Start()
    {
        cachedHouse = null;
        while (cachedHouse == null)
        {
            yield return null;
            cachedHouse = FindObjectOfType<House>();
        }

        cachedWorker = cachedHouse.workers[0] as Worker;
    }

    void OnItem_Clicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);

        // Same one-time subscription as the farm handlers, so a return never fires Next twice.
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

        // Unsubscribes on the first return, so each subscription advances exactly one step.
        cachedWorkerEventAssociated = false;
        cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;

        Next();
    }

    void OnFerm1Clicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);
        // The marker is deactivated as soon as it is clicked, which leaves only the other farm to
        // pick.
        _fermCount++;
        Ferm1.SetActive(false);

        // Example: Ferm2 then Ferm1 gives counts 1 and 2, so the second click starts the wait for
        // the worker.
        if (_fermCount == 2)
            {
            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }

            HideCurrent();
        }
    }

    void OnFerm2Clicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);
        _fermCount++;
        Ferm2.SetActive(false);

        if (_fermCount == 2)
            {
            if (!cachedWorkerEventAssociated)
            {
                cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
                cachedWorkerEventAssociated = true;
            }

            HideCurrent();
        }
    }

    void OnSawmillClicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);
        Next();
    }
}
