namespace TimeManagerEngine
{
	/// <summary>A building place; building on it puts objToBuild there.</summary>
	public class BuildingArea : BaseBuilding
	{
		public ObjectType objToBuild;
	}
}
