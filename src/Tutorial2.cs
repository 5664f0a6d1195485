/*
 * Runs a tutorial driven by one worker's trips home and by a next button. Start waits until a
 * House exists and takes its first worker. An item click subscribes once to the worker's return
 * event and hides the current step. The return then unsubscribes and advances. OnNextBtnClicked
 * advances without waiting for anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

public class Tutorial2 : TutorialImplementation
{
    bool                        cachedWorkerEventAssociated = false;

    private House               cachedHouse;
    private Worker              cachedWorker;
    int                         returnedToHomeCount;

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

    void OnNextBtnClicked()
    {
        HideCurrent();
        Next();
    }

    void OnItem_Clicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);

        // Without this flag, repeated clicks would subscribe the handler again, and one return
        // would call Next more than once.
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

        // Clears the flag together with the unsubscription, so the next item click can subscribe
        // again.
        cachedWorkerEventAssociated = false;
        cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;
        Next();
    }
}
