using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

/// <summary>
/// Runs a tutorial about the Move boost and two wood obstacles. Start waits until a UIBoostItem
/// exists. It then finds the Obst_Wood02 and Obst_Wood03 obstacles and watches each one until it is
/// destroyed, with each destruction advancing one step. WaitForBoost and OnBtnOkClick share the
/// _needToShowWorkStep gate: whichever finishes second calls Next. OnHideStepClick uses the boost,
/// hides the step and releases the UI blocker, but does not advance.
/// </summary>
public class Tutorial5lvl : TutorialImplementation
{
    UIBoostItem Move;
    bool _needToShowWorkStep;
    public Obstacle Wood2;
    public Obstacle Wood3;

    private IEnumerator Start()
    {
        while (Move == null)
        {
            yield return null;
            Move = FindObjectOfType<UIBoostItem>();
        }

        var obstacles = wqLocalSingletonBehaviour<ObjectsManager>.I.transform.GetComponentsInChildren<Obstacle>();
        foreach (var item in obstacles)
        {
            // If several obstacles share a type, each one starts a watcher but the field keeps
            // only the last. Every watcher then waits on that last one.
            if (item.ObjectType == ObjectType.Obst_Wood02)
            {
                Wood2 = item;
                StartCoroutine(WaitForDestroyWood2());
            }
            if (item.ObjectType == ObjectType.Obst_Wood03)
            {
                Wood3 = item;
                StartCoroutine(WaitForDestroyWood3());
            }
        }
        StartCoroutine(WaitForBoost());
    }

    IEnumerator WaitForDestroyWood2()
    {
        // Unity's null check also becomes true once the obstacle's object has been destroyed,
        // which ends the wait.
        while (Wood2 != null)
            yield return null;

        Next();
    }

    IEnumerator WaitForDestroyWood3()
    {
        while (Wood3 != null)
            yield return null;

        Next();
    }

    IEnumerator WaitForBoost()
    {
        while (!Move.boost.isReadyToUse)
            yield return null;

        if (_needToShowWorkStep)
            Next();
        else
            _needToShowWorkStep = true;
    }

    void OnBtnOkClick(tk2dUIItem item)
    {
        // The UI is released whether or not this click advances. The advance depends on the gate
        // alone.
        wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
        HideCurrent();
        // The first of this click and the boost becoming ready sets the gate, and the second calls
        // Next.
        if (_needToShowWorkStep)
            Next();
        else
            _needToShowWorkStep = true;
    }

    void OnHideStepClick()
    {
        Move.OnClick();
        HideCurrent();
        wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
    }
}
