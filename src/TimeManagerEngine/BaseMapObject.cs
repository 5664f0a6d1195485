/*
 * A map object the player can click: its click goes to GameLogicManager. DeInit takes it off the
 * map (its path point and the object list) and, with destroy, destroys it after the delay.
 */
using System.Collections;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseMapObject : BaseObject
	{
		/// <summary>Depth offset of units walking over the map.</summary>
		public static Vector3 WorkersLayer = new Vector3(0, 0, -50);

		public int additionalInfo_1;
		public int additionalInfo_2;
		public tk2dUIItem uiItem;
		public tk2dSprite spriteObject;
		public tk2dSpriteCollectionData objectsAtlas;
		/// <summary>Local offset where products appear; all zero means none.</summary>
		public Vector3 spawnPoint;
		public WorkPoint fakeWorkPoint;

		public bool IsDeInited { get; private set; }

		public override void Init (ObjectType objType)
		{
			if (uiItem != null && !(this is BaseMoveableObject))
			{
				uiItem.OnClick -= OnClicked;
				uiItem.OnClick += OnClicked;
			}
			base.Init(objType);
		}

		void OnClicked ()
		{
			if (GameLogicManager.I != null)
			{
				GameLogicManager.I.SelectObject(this);
			}
		}

		public virtual bool DeInit (bool destroy = false, float destroyDelay = 0)
		{
			if (IsDeInited)
			{
				return false;
			}
			IsDeInited = true;
			if (GameLogicManager.I != null)
			{
				GameLogicManager.I.HandleObjectDestroyed(this);
			}
			if (objectPathPoint != null)
			{
				objectPathPoint.PointObjects.Remove(this);
			}
			if (ObjectsManager.I != null)
			{
				ObjectsManager.I.objectsList.Remove(this);
			}
			if (uiItem != null)
			{
				uiItem.OnClick -= OnClicked;
			}
			if (destroy)
			{
				if (destroyDelay > 0 && ObjectsManager.I != null)
				{
					ObjectsManager.I.StartCoroutine(DestroyLater(gameObject, destroyDelay));
				}
				else
				{
					Destroy(gameObject);
				}
			}
			return true;
		}

		static IEnumerator DestroyLater (GameObject go, float delay)
		{
			yield return new WaitForSeconds(delay);
			Destroy(go);
		}
	}
}
