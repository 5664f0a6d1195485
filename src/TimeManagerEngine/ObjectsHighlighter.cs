/*
 * Every 15 seconds of accumulated frame time, highlights each registered HighlightingObject that
 * reports it should be highlighted. Objects are added through RegisterHighlightingObject, and null
 * entries are pruned from the list before each selection.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class ObjectsHighlighter : MonoBehaviour
    {
        private List<HighlightingObject> highlightingObjects = new List<HighlightingObject>();

        [SerializeField]
        private tk2dSpriteCollectionData highlightingAtlas;

        public tk2dSpriteCollectionData HighlightingAtlas
        {
            get { return highlightingAtlas; }
        }

        private const float HIGHLIGHT_ALL_OBJECTS_INTERVAL = 15f;

        private float timePast;

        public void RegisterHighlightingObject(HighlightingObject ho)
        {
            highlightingObjects.Add(ho);
        }

        private void HighlightObjects()
        {
            GetObjectsShouldBeHighlight().Do(x => x.Highlight());
        }

        // Update is called once per frame
        void Update()
        {
            // Resetting to 0 discards the overshoot past 15 seconds, so passes drift slightly
            // later than the interval.
            timePast += Time.deltaTime;
            if (timePast > HIGHLIGHT_ALL_OBJECTS_INTERVAL)
            {
                timePast = 0;
                HighlightObjects();
            }

        }

        private List<HighlightingObject> GetObjectsShouldBeHighlight()
        {
            CleanHighlightingObjects();
            return highlightingObjects.Where(x => x.ShouldBeHighlighted()).ToList();
        }

        private void CleanHighlightingObjects()
        {
            for (int i = 0; i < highlightingObjects.Count; i++)
            {
                if (highlightingObjects[i] == null)
                {
                    highlightingObjects.RemoveAt(i);
                    // Steps back so the element that shifted into slot i is checked as well.
                    i--;
                }
            }
        }
    }

}
