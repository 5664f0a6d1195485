/*
 * A map object that adds nothing to BaseMapObject; all of its behavior is inherited.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	public class MagicBerry : BaseMapObject {
	}
}
