/*
 * Shows one short-lived popup beside a map object: a "no way" panel, a "no well" panel, or a panel
 * listing how much of each resource is missing. Each ShowPanel_* method first calls HideAll and
 * records the object in currObj. It then places the shared panelsContainer above the object,
 * clamped to the visible area, and activates one panel. Update counts down timeToHide seconds of
 * game delta time, then hides every panel. The no-way and missing-resources variants also raise an
 * event that listeners can subscribe to.
 */
using System;
using System.Collections.Generic;
using TimeManagerEngine;
using UnityEngine;

namespace TimeManagerEngine
{
    [ExecuteInEditMode]
    public class ActionPanelsManager : wqLocalSingletonBehaviour<ActionPanelsManager>
    {
        public GameObject panelsContainer;
        public GameObject noWayPanel;
        public GameObject noWellPanel;
        public GameObject workPanel;
        public NoResourcesPanel[] noResourcesPanels;

        /// <summary>
        /// Seconds left before Update hides the panels. ShowPanel resets it to timeToHide (2) each
        /// time a panel is shown.
        /// </summary>
        private float currTimeToHide;
        /// <summary>
        /// Object whose panel is currently visible. HideAll sets it to null, so IsCanShowInfo
        /// returns false only while that same object's panel is up.
        /// </summary>
        private BaseObject currObj;
        private float timeToHide = 2f;

        public event Action noWayPanelShowed_event;
        public event Action<ResourcesAmount> noResourcesPanelShowed_event;

        /// <summary>
        /// Design resolution. Only its y (height) is read; CheckCorrectBorderPos derives the
        /// half-width from height times the camera aspect.
        /// </summary>
        public Vector2 NativeResolution;

        /// <summary>
        /// Stops Update from counting down and calling HideAll every frame once the panels are
        /// already hidden.
        /// </summary>
        private bool isAllHidden = true;
        private Vector3 pos = Vector3.zero;
        
        public bool IsCanShowInfo(BaseMapObject obj)
        {
            return currObj != obj;
        }

        private Vector3 panelOffset = new Vector3(0, 100, 0);

        public Vector3 PanelOffset
        {
            get { return panelOffset; }
        }

        void Update()
        {
            if (!isAllHidden)
            {
                // Counts down by the game delta. When it reaches zero, HideAll runs once, and the
                // flag stays set until the next ShowPanel.
                currTimeToHide -= AppTimer.I.gameDTime;
                if (currTimeToHide <= 0)
                {
                    HideAll();
                    isAllHidden = true;
                }
            }
        }

        public void ShowPanel_NoWell(BaseObject obj)
        {
            HideAll();
            currObj = obj;
            ShowPanel(obj, noWellPanel);
        }

        public void ShowPanel_NoWay(BaseObject obj)
        {
            HideAll();
            currObj = obj;
            ShowPanel(obj, noWayPanel);
            if (noWayPanelShowed_event != null)
            {
                noWayPanelShowed_event();
            }
        }

        private List<int> neededResources = new List<int>();
        private int i;

        public void ShowPanel_NotEnoughResources(BaseObject obj, ResourcesAmount resNeed)
        {
            HideAll();
            currObj = obj;
            neededResources.Clear();
            // Walks every resource index and collects those where the player holds less than
            // resNeed asks.
            for (i = 0; i < (int)ResourceType.Res_MaxIndex; i++)
            {
                if (Player.Instance.ResourcesHave[i] < resNeed[i])
                {
                    // A humorist shortfall on a level without the fairy building ends the whole
                    // scan. Indices after the humorist are not checked.
                    if (i == (int)ResourceType.Res_Humorist && !ObjectsManager.I.IsFairyBuildingOnLevel)
                    {
                        break;
                    }
                    // Worker, fireman, wizard and humorist shortfalls go to the front and the rest
                    // to the back. For example, short on worker and then another resource gives
                    // the order [worker, other].
                    if (i == (int)ResourceType.Res_Worker || i == (int)ResourceType.Res_Fireman || i == (int)ResourceType.Res_Wizard || i == (int)ResourceType.Res_Humorist)
                    {
                        neededResources.Insert(0, i);
                    }
                    else
                    {
                        neededResources.Add(i);
                    }
                }
            }

            // Nothing is short. HideAll already ran, so no panel is shown and the object is
            // released.
            if (neededResources.Count == 0)
            {
                currObj = null;
                return;
            }

            // The panel variant is chosen by how many resources are short: one shortfall uses
            // element 0, three use element 2. The array must have an entry for every count that
            // can occur.
            NoResourcesPanel panel = noResourcesPanels[neededResources.Count - 1];
            for (i = 0; i < neededResources.Count; i++)
            {
                panel.icon[i].SetIcon((ResourceType)(neededResources[i]));
                // Shows the shortfall rather than the full cost. For example, need 5 and have 2
                // displays "3".
                panel.textValue[i].text = (resNeed[neededResources[i]] - Player.Instance.ResourcesHave[neededResources[i]]).ToString();
                panel.textValue[i].Commit();
            }

            if (noResourcesPanelShowed_event != null)
            {
                noResourcesPanelShowed_event(resNeed);
            }
            // The event fires before the panel is positioned and activated.
            ShowPanel(obj, panel.gameObject);
        }

        public void ShowPanel(BaseObject obj, GameObject wnd)
        {
            pos = obj.transform.position;
            pos += panelOffset;
            pos.z = panelsContainer.transform.position.z;
            // The panel sits 100 units above the object. Its z comes from the container so depth
            // is unchanged, and x/y are clamped using the panel's PanelSize. ShowPanel does not
            // hide other panels itself; callers go through HideAll first.
            panelsContainer.transform.position = CheckCorrectBorderPos(pos, wnd.GetComponent<PanelSize>());

            wnd.SetActive(true);
            isAllHidden = false;
            currTimeToHide = timeToHide;
        }

        public void HideAll()
        {
            currObj = null;
            noWayPanel.SetActive(false);
            noWellPanel.SetActive(false);

            foreach (NoResourcesPanel panel in noResourcesPanels)
            {
                panel.gameObject.SetActive(false);
            }
        }

        private Vector3 CheckCorrectBorderPos(Vector3 pos, PanelSize ps)
        {
            // Keeps the panel's full BaseSize on screen. With height 768 and aspect 4/3 the
            // half-width is 512. A 200-wide panel centred at x=-450 would reach -550, so x moves
            // to -412.
            if (pos.x - ps.BaseSize.x / 2f < -NativeResolution.y / 2f * Camera.main.aspect)
            {
                pos.x = -NativeResolution.y / 2f * Camera.main.aspect + ps.BaseSize.x / 2f;
            }

            if (pos.x + ps.BaseSize.x / 2f > NativeResolution.y / 2f * Camera.main.aspect)
            {
                pos.x = NativeResolution.y / 2f * Camera.main.aspect - ps.BaseSize.x / 2f;
            }

            if (pos.y - ps.BaseSize.y / 2f < -NativeResolution.y / 2f)
            {
                pos.y = -NativeResolution.y / 2f + ps.BaseSize.y / 2f;
            }

            if (pos.y + ps.BaseSize.y / 2f > NativeResolution.y / 2f)
            {
                pos.y = NativeResolution.y / 2f - ps.BaseSize.y / 2f;
            }

            return pos;
        }
    }
}
