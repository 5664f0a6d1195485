/*
 * Anything placed on the map: its type, its id and the path point it stands on.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class BaseObject : MonoBehaviour
	{
		/// <summary>
		/// Set from outside; Init does not assign it.
		/// </summary>
		public int ObjectID { get; set; }

		/// <summary>
		/// Can be set in the inspector, but Init overwrites it with the type it is given.
		/// </summary>
		[SerializeField]
		protected ObjectType objectType;
		public ObjectType ObjectType { get { return objectType; } }

		/// <summary>
		/// Moving objects update this as they pass path points, and DeInit removes the object from
		/// this point's list.
		/// </summary>
		protected PathPoint objectPathPoint;
		public PathPoint ObjectPathPoint
		{
			get { return objectPathPoint; }
			set { objectPathPoint = value; }
		}

		/// <summary>How many times its reward an object gives (a humorist doubles a product's).</summary>
		public int RewardMultiplier = 1;

		/// <summary>
		/// The type is stored before GameLogicManager is told, so event_afterObjectCreated
		/// listeners already see it. Subclasses set their own state before calling this.
		/// </summary>
		public virtual void Init (ObjectType objType)
		{
			objectType = objType;
			if (GameLogicManager.I != null)
			{
				GameLogicManager.I.HandleObjectCreated(this);
			}
		}

		/// <summary>
		/// Each Is property asks GameConsts about the current objectType, so it follows whatever
		/// type Init last set.
		/// </summary>
		public bool IsObstacle { get { return GameConsts.IsObstacle(objectType); } }
		public bool IsResource { get { return GameConsts.IsResource(objectType); } }
		public bool IsObst_Bees { get { return GameConsts.IsObst_Bees(objectType); } }
		public bool IsPortal { get { return GameConsts.IsPortal(objectType); } }
		public bool IsCableway { get { return GameConsts.IsCableway(objectType); } }
		public bool IsTroll { get { return GameConsts.IsObst_Troll(objectType); } }
		public bool IsGnomeSmuggler { get { return GameConsts.IsGnomeSmuggler(objectType); } }
		public bool IsGardenTree { get { return GameConsts.IsGardenTree(objectType); } }
		public bool IsGremlin { get { return GameConsts.IsGremlin(objectType); } }
		public bool IsMine { get { return GameConsts.IsMine(objectType); } }
		public bool IsFiremanHouse { get { return GameConsts.IsFiremanHouse(objectType); } }
		public bool IsBuildingPlace { get { return GameConsts.IsBuildingPlace(objectType); } }
		public bool IsWaterlily { get { return GameConsts.IsWaterlily(objectType); } }
		public bool IsZiggurat { get { return GameConsts.IsZiggurat(objectType); } }
		public bool IsSleepyhead { get { return GameConsts.IsObst_Sleepyhead(objectType); } }
		public bool IsFern { get { return GameConsts.IsObst_Fern(objectType); } }
		public bool IsHouse { get { return GameConsts.IsHouse(objectType); } }
		public bool IsWizardHouse { get { return GameConsts.IsWizardHouse(objectType); } }
		public bool IsHumoristHouse { get { return GameConsts.IsHumoristHouse(objectType); } }
	}
}
