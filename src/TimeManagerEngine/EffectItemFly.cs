/*
 * Flies a product's icon from its building to where it lands, then tells OnFinishEffect.
 */
using System;
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class EffectItemFly : EffectBase
	{
		public GameIconView icon;
		public float flyTime = 1f;

		public event Action OnFinishEffect;

		public void Play (Vector3 from, Vector3 to, ObjectType type)
		{
			Play();
			if (icon != null)
			{
				// The icon comes from parsing the object type's name as a ResourceType name, so
				// the two enums must share that member name.
				icon.SetIcon((ResourceType)Enum.Parse(typeof(ResourceType), type.ToString()));
			}
			StartCoroutine(Fly(from, to));
		}

		IEnumerator Fly (Vector3 from, Vector3 to)
		{
			// The flight runs at the target's depth.
			from.z = to.z;
			float passed = 0;
			while (passed < flyTime)
			{
				// The position is set before time is added, so the first frame draws at the start
				// point. Time is game time, so a pause holds the icon.
				transform.position = Vector3.Lerp(from, to, passed / flyTime);
				passed += AppTimer.I.gameDTime;
				yield return null;
			}
			// Snaps to the end, then tells listeners before Stop.
			transform.position = to;
			if (OnFinishEffect != null)
			{
				OnFinishEffect();
			}
			Stop();
		}
	}
}
