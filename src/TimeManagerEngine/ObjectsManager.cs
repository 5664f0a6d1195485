/*
 * Makes the level's map objects from their prefabs (one a type) under itself, and the units of its
 * houses. ReplaceObject puts a building of another type where one stood (building on a place, an
 * upgrade).
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class ObjectsManager : wqLocalSingletonBehaviour<ObjectsManager>
	{
		public List<GameObject> prefabs = new List<GameObject>();
		public GameObject prefab_worker;
		public GameObject prefab_wizard;
		public GameObject prefab_fireman;
		public GameObject prefab_humorist;
		public GameObject prefab_fern;
		public GameObject prefab_kraken;

		public List<Fireman> firemans = new List<Fireman>();
		public List<WaterColumn> waterColumnsList = new List<WaterColumn>();
		public List<BaseObject> objectsList = new List<BaseObject>();

		public GameObject GetPrefab (ObjectType type)
		{
			return prefabs.FirstOrDefault(p => p.GetComponent<BaseObject>().ObjectType == type);
		}

		/// <summary>Whether a humorist house stands, or can be built, on the level.</summary>
		public bool IsFairyBuildingOnLevel
		{
			get
			{
				return objectsList.Any(a => a != null && (a.IsHumoristHouse
					|| (a is BuildingArea && (a as BuildingArea).objToBuild == ObjectType.Obj_HumoristHouse01)));
			}
		}

		public BaseMapObject CreateObject (LevelData.LDMapObject data, PathPoint point)
		{
			var pos = data.pos != null && data.pos.Length >= 2 ? new Vector3(data.pos[0], data.pos[1], 0)
				: point != null ? point.PointPosition : Vector3.zero;
			pos.z = -pos.y * 0.01f;
			return Spawn(data, point, pos, null);
		}

		/// <summary>Takes the old object off the map and puts one of the new type in its place; a house keeps its units.</summary>
		public BaseMapObject ReplaceObject (BaseMapObject old, ObjectType newType)
		{
			var data = new LevelData.LDMapObject
			{
				id = old.ObjectID,
				type = (int)newType,
				additionalInfo_1 = old.additionalInfo_1,
				additionalInfo_2 = old.additionalInfo_2,
			};
			old.DeInit(true);
			return Spawn(data, old.ObjectPathPoint, old.transform.position, old as House);
		}

		BaseMapObject Spawn (LevelData.LDMapObject data, PathPoint point, Vector3 pos, House unitsFrom)
		{
			var type = (ObjectType)data.type;
			var prefab = GetPrefab(type);
			if (prefab == null)
			{
				Debug.LogError("ObjectsManager: no prefab for " + type);
				return null;
			}
			var go = Instantiate(prefab, pos, Quaternion.identity);
			go.transform.parent = transform;
			go.name = type + "_" + data.id;
			var obj = go.GetComponent<BaseMapObject>();
			obj.ObjectID = data.id;
			obj.additionalInfo_1 = data.additionalInfo_1;
			obj.additionalInfo_2 = data.additionalInfo_2;
			var building = obj as BaseBuilding;
			if (building != null && data.level > 0)
			{
				building.level = data.level;
			}
			if (obj is Farm) (obj as Farm).isDestroyed = data.isDestroyed;
			if (obj is WaterColumn) (obj as WaterColumn).isDestroyed = data.isDestroyed;
			var area = obj as BuildingArea;
			if (area != null)
			{
				area.objToBuild = (ObjectType)data.objToBuild;
			}
			obj.ObjectPathPoint = point;
			if (point != null)
			{
				point.PointObjects.Add(obj);
			}
			objectsList.Add(obj);
			obj.Init(type);
			var house = obj as House;
			if (house != null)
			{
				house.InitWorkers(unitsFrom);
			}
			return obj;
		}

		public IEnumerable<House> Houses
		{
			get { return objectsList.OfType<House>().Where(h => h != null); }
		}
	}
}
