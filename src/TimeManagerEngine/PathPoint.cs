/*
 * Describes one point on a map path: its ID, its 2D position, the objects placed on it and the
 * joints that link it to other points. The read-only flags are worked out from the object list
 * each time they are read, so they always match what the point holds now. An inactive portal or a
 * broken cableway counts as an obstacle. Once the portal is activated or the cableway is restored,
 * the point is clear.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace TimeManagerEngine
{
	[System.Serializable]
	public class PathPoint
	{
		/// <summary>
		/// ID углового поинта для запоминания имени (Хардкод)
		/// </summary>
		private int pointID;
		public int PointID
		{
			get { return pointID; }
			set { pointID = value; }
		}

		/// <summary>
		/// Является ли поинт объектным, т.е. на данном поинте есть объекты
		/// </summary>
		public bool IsObjectPoint => pointObjects.Count != 0;

		/// <summary>
		/// Список объектов на текущем поинте
		/// </summary>
		List<BaseObject> pointObjects = new List<BaseObject>();
		/// <summary>
		/// The setter swaps out the whole list, and every flag below reads whatever list is set at
		/// that moment.
		/// </summary>
		public List<BaseObject> PointObjects
        {
			get => pointObjects;
			set => pointObjects = value;
		}

		/// <summary>
		/// Позиция поинта на карте (двухмерная!)
		/// </summary>
		Vector3 pointPosition = Vector3.zero;
		public Vector3 PointPosition
		{
			get { return pointPosition; }
			set { pointPosition = value; }
		}
		
		/// <summary>
		/// Перечень джоинтов для каждого из ПоинтОф
		/// </summary>
		List<PathJoint> joints = new List<PathJoint>();
		/// <summary>
		/// Returns the live list, so changes made through AddJoint and DelJoint show up here.
		/// </summary>
		public List<PathJoint> Joints
		{
			get { return joints; }
		}
		public void AddJoint(PathJoint jnt)
		{
			joints.Add(jnt);
		}
		public void DelJoint(PathJoint jnt)
		{
			// Takes out only the first matching joint and does nothing if the joint is not in the
			// list.
			joints.Remove(jnt);
		}

		/// <summary>
		/// Индикатор содержания препядствия в поинте
		/// </summary>
		public bool IsObstaclePoint => LinqExtensions.Any(pointObjects, a => a.IsObstacle || a.IsResource || a.IsObst_Bees || (a.IsPortal && !(a as Portal).isActivated) || (a.IsCableway && !(a as Cableway).isRestore) || a.IsTroll || a.IsGnomeSmuggler);
		public bool IsDeactivatedPortalPoint => LinqExtensions.Any(pointObjects, a => a.IsPortal && !(a as Portal).isActivated);
		public bool IsActivatedPortalPoint => LinqExtensions.Any(pointObjects, a => a.IsPortal && (a as Portal).isActivated);
		public bool IsRepairedCablewayPoint => LinqExtensions.Any(pointObjects, a => a.IsCableway && (a as Cableway).isRestore);
		public bool IsBrokenCablewayPoint => LinqExtensions.Any(pointObjects, a => a.IsCableway && !(a as Cableway).isRestore);
	}
}
