using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TimeManagerEngine;

/// <summary>
/// Runs a tutorial that advances on two conditions in the game world: the bridge obstacle being
/// restored, and the player's resources reaching a threshold. Start subscribes to the player's
/// resource changes and finds the first Obst_Bridge01 among the ObjectsManager's children. It then
/// polls that obstacle's MeshCollider until the collider is disabled. The click and OK handlers
/// hide the current step and release the UI blocker without advancing.
/// </summary>
public class Tutorial3lvl : TutorialImplementation
{
    bool cachedWorkerEventAssociated = false;
    int returnedToHomeCount;
    public MeshCollider Bridge;

    public event Action<ResourcesAmount> event_resourcesAmountChanged;
    
    void Start()
    {
        Player.Instance.event_resourcesAmountChanged += Handleevent_resourcesAmountChanged;
        var obstacles = wqLocalSingletonBehaviour<ObjectsManager>.I.transform.GetComponentsInChildren<Obstacle>();
        foreach (var item in obstacles)
        {
            // If no bridge obstacle exists, no coroutine starts and Bridge keeps its inspector
            // value.
            if (item.ObjectType == ObjectType.Obst_Bridge01)
            {
                Bridge = item.GetComponent<MeshCollider>();
                StartCoroutine(WaitForRestoreBridge());
                // Only the first bridge found is watched.
                break;
            }
        }    
    }

    void OnItem_Clicked(tk2dUIItem item)
    {
        base.ObjButton_Clicked(item);
        HideCurrent();
        wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
    }

    void OnButtonOkClick()
    {
        HideCurrent();
        wqLocalSingletonBehaviour<GameGUIManager>.I.UIBlockerSetActive(false);
    }

    private void Handleevent_resourcesAmountChanged(ResourcesAmount obj)
    {
        // Both amounts must be at least 5. Example: food 6 and wood 4 does not advance, and food 5
        // and wood 5 does.
        if(obj.food >= 5 && obj.wood >= 5)
        {
            // Unsubscribes before calling Next, so later resource changes cannot advance again.
            Player.Instance.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
            Next();   
        }      
    }

    void OnDestory()
    {
        Player.Instance.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
    }

    void OnDisable()
    {
        // Also unsubscribes when the component is disabled, so the handler does not keep running
        // while the tutorial is inactive.
        Player.Instance.event_resourcesAmountChanged -= Handleevent_resourcesAmountChanged;
    }

    IEnumerator WaitForRestoreBridge()
    {
        // The bridge counts as restored once its collider is turned off.
        while (Bridge.enabled)
            yield return null;
        Next();
    }
}
