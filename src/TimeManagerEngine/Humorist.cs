/*
 * A humorist cheers a production building while it works there: the building runs twice as fast.
 */
namespace TimeManagerEngine
{
	public class Humorist : Unit
	{
		protected override System.Collections.IEnumerator AnimateWork (float duration, System.Action callback)
		{
			var building = target as ProductionBuilding;
			if (building != null)
			{
				building.CurrentHumorist = this;
			}
			return base.AnimateWork(duration, callback);
		}

		protected override void OnWorkComplete ()
		{
			var building = target as ProductionBuilding;
			if (building != null && building.CurrentHumorist == this)
			{
				building.CurrentHumorist = null;
			}
			base.OnWorkComplete();
		}
	}
}
