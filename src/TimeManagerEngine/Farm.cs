/*
 * A farm produces food like a mill; a destroyed farm must be built again.
 */
namespace TimeManagerEngine
{
	public class Farm : ProductionBuilding
	{
		public bool productionCompleted;
		public bool isDestroyed;

		protected override bool ShouldProduce ()
		{
			return !isDestroyed && base.ShouldProduce();
		}

		protected override void OnProductionFinished ()
		{
			base.OnProductionFinished();
			productionCompleted = true;
		}
	}
}
