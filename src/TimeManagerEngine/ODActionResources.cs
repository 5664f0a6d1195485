/*
 * One row of Config/config.tsv: an action's units, resources and time.
 */
namespace TimeManagerEngine
{
	public class ODActionResources
	{
		public string name;
		public int type;
		public int humorist;
		public int worker;
		public int wizard;
		public int fireman;
		public int food;
		public int wood;
		public int stone;
		public int gem;
		public int time;
	}
}
