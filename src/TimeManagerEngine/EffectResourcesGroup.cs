/*
 * Plays a group effect that spawns one resource popup per resource with a positive amount, half a
 * second apart. It stops once the last popup has been spawned.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    public class EffectResourcesGroup : EffectBase
    {       
        public void Play(ResourcesAmount res, Vector3 objPos, EffectType type)
        {
            Play();
            StartCoroutine(EI_LoadingEffect(res, objPos, type));
        }

        private IEnumerator EI_LoadingEffect(ResourcesAmount res, Vector3 objPos, EffectType type)
        {
            EffectBase 		eff = null;
            EffectResource	effRes = null;
            Vector3 pos = Vector3.zero;
            // For example, 3 of one resource and 2 of another spawn two popups 0.5 seconds apart,
            // and Stop runs about 1 second after Play. Each popup is a separate effect tracked and
            // later destroyed by EffectManager.
            for (int i = 0; i < (int)ResourceType.Res_MaxIndex; ++i)
            {
                if (res[i] > 0)
                {
                    eff = EffectManager.I.CreateEffect(type);
                    effRes = eff.gameObject.GetComponent<EffectResource>();                   
                    effRes.icon.SetIcon((ResourceType)i);
					effRes.value.text = res[i].ToString();
					// The fall-down variant shows the amount as a loss, for example "-3".
					if(type == EffectType.kEffect_FallDownResource)
						effRes.value.text = "-"+res[i].ToString();
					effRes.value.Commit();
                    pos = objPos;
                    // The popup moves to the object's x/y but keeps its own z so its draw depth is
                    // unchanged.
                    pos.z = eff.transform.position.z;
                    eff.transform.position = pos;
                    yield return new WaitForSeconds(0.5f);
                }
            }
            Stop();
        }
    }
}
