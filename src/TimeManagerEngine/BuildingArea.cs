/*
 * A building place; building on it puts objToBuild there.
 */
namespace TimeManagerEngine
{
	public class BuildingArea : BaseBuilding
	{
		public ObjectType objToBuild;
	}
}
