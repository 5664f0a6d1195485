using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

/// <summary>
/// Runs a tutorial step that appears once the Move boost is ready. Start waits until a UIBoostItem
/// exists and its boost can be used. It then blocks the UI and activates every child of TutorBody.
/// Click uses the boost and advances. Launch runs the base launch, releases the UI blocker and
/// deactivates every child of TutorBody.
/// </summary>
public class Tutorial9 : TutorialImplementation
{
    bool                        cachedWorkerEventAssociated = false;

    private UIBoostItem Move;
    private House               cachedHouse;
    private Worker              cachedWorker;
    private Farm                cachedFarm;
    public bool                 _farmProdactionCompleted;
    int returnedToHomeCount;
    public Transform TutorBody;

    private IEnumerator Start()
    {
        while (Move == null)
        {
            yield return null;
            Move = FindObjectOfType<UIBoostItem>();
        }

        while (!Move.boost.isReadyToUse)
            yield return null;

        wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(true);

        // TutorBody's children stay hidden until the boost is ready, and then all of them are
        // shown together.
        for (int i = 0; i < TutorBody.childCount; i++)
        {
            TutorBody.GetChild(i).gameObject.SetActive(true);
        }
    }

    void Click()
    {
        // The boost is used before Next, so the next step starts after the boost has been
        // triggered.
        Move.OnClick();
        Next();
    }

    public override void Launch()
    {
        // The base launch runs first, and only after it the blocker is released and the tutorial
        // body hidden.
        base.Launch();
        wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
        for (int i = 0; i < TutorBody.childCount; i++)
        {
            TutorBody.GetChild(i).gameObject.SetActive(false);
        }
    }
}
