/*
 * Creates effect prefabs by EffectType and keeps every created effect in a list. Each frame it
 * destroys those that have stopped playing. CanFinishLevel lets the level end wait until every
 * live effect allows it. Start fills prefabsList, so CreateEffect can only run after Start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectManager : wqLocalSingletonBehaviour<EffectManager>
    {
        public GameObject effectFinishLevel;
        public GameObject effectBuildingEnd;
        public GameObject effectBuildingLevelUp;
        public GameObject effectBuildingLoop;
        public GameObject effectStoneDestruction;
        public GameObject effectWoodDestruction;
        public GameObject effectWorkSpark;
        public GameObject effectFallDownResource;
        public GameObject effectFlyUpResurces;
        public GameObject effectResourceGroup;
        public GameObject effectFarmGrow;
        public GameObject effectItemFly;
        public GameObject effectSeed;
        public GameObject effectCommonMagic;
        public GameObject effectBoostAvailable;
        public GameObject effectButterflies;
		
        /// <summary>
        /// The order of additions in Start must match the EffectType values, because CreateEffect
        /// indexes this list with (int)type.
        /// </summary>
        private List<GameObject> prefabsList = new List<GameObject>();
		
		/// <summary>
		/// Scratch fields shared by the CreateEffect overloads and overwritten on every call.
		/// Callers should use the returned reference.
		/// </summary>
		private GameObject effectObj;
		private EffectBase effect;
		
        private List<EffectBase> effectsList = new List<EffectBase>();

        private int i;

        void Start()
        {
            prefabsList.Add(effectFinishLevel);
            prefabsList.Add(effectBuildingEnd);
            prefabsList.Add(effectBuildingLevelUp);
            prefabsList.Add(effectBuildingLoop);
            prefabsList.Add(effectStoneDestruction);
            prefabsList.Add(effectWoodDestruction);
            prefabsList.Add(effectWorkSpark);
            prefabsList.Add(effectFallDownResource);
            prefabsList.Add(effectFlyUpResurces);
            prefabsList.Add(effectResourceGroup);
            prefabsList.Add(effectFarmGrow);
            prefabsList.Add(effectItemFly);
            prefabsList.Add(effectSeed);
            prefabsList.Add(effectCommonMagic);
            prefabsList.Add(effectBoostAvailable);
            prefabsList.Add(effectButterflies);
        }

        void Update()
        {
            // The index advances only when nothing was removed, because RemoveAt shifts the next
            // effect into slot i.
            for (i = 0; i < effectsList.Count; )
            {
                if (!effectsList[i].IsPlaying)
                {
                    Destroy(effectsList[i].gameObject);
                    effectsList.RemoveAt(i);
                }
                else
                {
                    ++i;
                }
            }
        }

        public EffectBase CreateEffect(EffectType type, bool isAutoPlay = true)
        {
			// Spawns at the prefab's own position with no parent.
			effectObj = Instantiate(prefabsList[(int)type]);
            effect = effectObj.GetComponent<EffectBase>();
            effectsList.Add(effect);
            if (isAutoPlay)
            {
                effect.Play();
            }
            return effect;
        }

        public EffectBase CreateEffect(EffectType type, Transform parent, bool isAutoPlay = true)
        {
			effectObj = Instantiate(prefabsList[(int)type]);
            effect = effectObj.GetComponent<EffectBase>();
            if (parent != null)
            {
                // Parenting after Instantiate keeps the world position the prefab spawned at.
                effect.transform.parent = parent;
            }
            effectsList.Add(effect);
            if (isAutoPlay)
            {
                effect.Play();
            }
            return effect;
        }

        public EffectBase CreateEffect(EffectType type, Vector3 worldPos, Transform parent = null, bool isAutoPlay = true)
        {
            // Spawns at worldPos. The optional parent is attached afterwards without moving it.
            effectObj = Instantiate(prefabsList[(int)type], worldPos, Quaternion.identity);
            effect = effectObj.GetComponent<EffectBase>();
            if (parent != null)
            {
                effect.transform.parent = parent;
            }
            effectsList.Add(effect);
            if (isAutoPlay)
            {
                effect.Play();
            }
            return effect;
        }

        /// <summary>
        /// Returns false if any live effect blocks finishing the level, and true when the list is
        /// empty.
        /// </summary>
        public bool CanFinishLevel()
        {
            for (i = 0; i < effectsList.Count; ++i)
            {
                if (!effectsList[i].IsCanFinishLevel)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
