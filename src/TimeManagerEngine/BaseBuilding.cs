/*
 * A building: its level, where its units stand to work, and its work animation.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseBuilding : BaseMapObject
	{
		/// <summary>The building's level; a house holds that many units. 0 takes it from the type's number.</summary>
		public int level;
		public BuildingAnimation workAnim;
		public List<WorkPoint> workPoints = new List<WorkPoint>();
		public EffectBase effect;
		public Vector3 effectPos;

		/// <summary>Units on their way here, and units working here.</summary>
		public int unitsComing;
		public int unitsWorking;

		public bool IsAllWorkersArrived { get { return unitsWorking > 0 && unitsComing == 0; } }

		public override void Init (ObjectType objType)
		{
			if (level <= 0)
			{
				var name = objType.ToString();
				var digit = name[name.Length - 1];
				level = char.IsDigit(digit) && digit != '0' ? digit - '0' : 1;
			}
			base.Init(objType);
		}

		protected virtual void Update () { }
	}
}
