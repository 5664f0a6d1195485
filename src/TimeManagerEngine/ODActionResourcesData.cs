/*
 * Wraps the list of per-action unit, resource and time rows.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
	public class ODActionResourcesData
	{
		public List<ODActionResources> actions_resources;
	}
}
