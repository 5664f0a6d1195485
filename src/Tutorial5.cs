using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

/// <summary>
/// Runs a tutorial around the action queue that also freezes and resumes game time. Start waits
/// until a House exists and takes its first worker. Each queue click advances a step. Until a
/// Waiter has finished, each click also starts one, which waits for a Worker to exist, then 0.1
/// seconds, then sets AppTimer's gameTimeScale to 0. The third queue click and any dequeue click
/// set the scale back to 1. Item clicks and worker returns use the same one-time subscription as
/// the other tutorials.
/// </summary>
public class Tutorial5 : TutorialImplementation
{
    int _objectCounter;
    bool m_IsNeedToRunWaiter = true;
    private House cachedHouse;
    private Worker cachedWorker;
    bool cachedWorkerEventAssociated = false;
    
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

    public void OnActionQueueButton_Clicked(tk2dUIItem btn)
    {
        base.ObjButton_Clicked(btn);

        // Counts every queue click. Only the count of exactly 3 resumes game time.
        _objectCounter++;

        if (_objectCounter == 3)
        {
            AppTimer.I.gameTimeScale = 1f;
        }

        Next();

        // The flag turns false only when a Waiter finishes, so each click before that starts
        // another Waiter.
        if (m_IsNeedToRunWaiter)
            StartCoroutine(Waiter());
    }

    public void OnActionDequeuButton_Clicked(tk2dUIItem btn)
    {
        base.ObjButton_Clicked(btn);
        Next();

        // Next runs before time resumes, so the following step starts while time is still frozen.
        AppTimer.I.gameTimeScale = 1f;
    }

    void OnItem_Clicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);

        // The flag stops the handler from being subscribed twice, which would advance twice for
        // one return.
        if (!cachedWorkerEventAssociated)
        {
            cachedWorker.unitReturnedHome_event += HandleWorkerReturnedHome;
            cachedWorkerEventAssociated = true;
        }

        HideCurrent();
    }

    void HandleWorkerReturnedHome()
    {
        cachedWorkerEventAssociated = false;
        cachedWorker.unitReturnedHome_event -= HandleWorkerReturnedHome;

        Next();
    }

    IEnumerator Waiter()
    {
        // Polls every frame until some Worker is present in the scene.
        while (FindObjectOfType<Worker>() == null)
            yield return null;

        yield return new WaitForSeconds(0.1f);

        m_IsNeedToRunWaiter = false;        
        // A scale of 0 freezes AppTimer's game time until a later click sets it back to 1.
        AppTimer.I.gameTimeScale = 0;
    }
}
