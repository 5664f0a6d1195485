using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

/// <summary>
/// Runs a tutorial step that waits for the Work boost to be ready and for the player to press OK.
/// Start polls until a UIBoostItem exists and its boost is ready, then blocks the UI and starts
/// WaitForBoost. _needToShowWorkStep works as a two-party gate: the first of WaitForBoost and
/// OnBtnOkClick sets it, and the second calls Next. OnWorkClick uses the boost, clears the gate and
/// advances.
/// </summary>
public class Tutorial4lvl : TutorialImplementation
{
    bool cachedWorkerEventAssociated = false;
    UIBoostItem Work;
    private House cachedHouse;
    private Worker cachedWorker;
    bool _needToShowWorkStep;


    private IEnumerator Start()
    {
        while (Work == null)
        {
            yield return null;
            Work = FindObjectOfType<UIBoostItem>();
        }

        while (!Work.boost.isReadyToUse)
            yield return null;

        wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(true);
        // The boost is already ready here, so WaitForBoost passes its loop on its first run and
        // takes its share of the gate straight away.
        StartCoroutine(WaitForBoost());
    }

    IEnumerator WaitForBoost()
    {
        while (!Work.boost.isReadyToUse)
            yield return null;

        if (_needToShowWorkStep)
            Next();
        else
            _needToShowWorkStep = true;
    }

    void OnBtnOkClick(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);
        HideCurrent();
        wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);

        if (_needToShowWorkStep)
            Next();
        else
            _needToShowWorkStep = true;
    }

    void OnWorkClick()
    {
        Work.OnClick();
        // Clearing the gate means a later OK click or ready signal sets it again instead of
        // advancing.
        _needToShowWorkStep = false;
        Next();
    }
}
