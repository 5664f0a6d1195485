/*
 * A gremlin's touch: a resource it comes near while running is picked up.
 */
using System.Linq;
using UnityEngine;

namespace TimeManagerEngine
{
	public class GremlinCollider : MonoBehaviour
	{
		public Gremlin gremlin;
		public float radius = 80f;

		void Update ()
		{
			if (gremlin == null || ObjectsManager.I == null)
			{
				return;
			}
			var pos = transform.position;
			var touched = ObjectsManager.I.objectsList.OfType<Obstacle>().FirstOrDefault(a => a != null && !a.IsDeInited && a.IsResource
				&& new Vector2(a.transform.position.x - pos.x, a.transform.position.y - pos.y).sqrMagnitude < radius * radius);
			if (touched != null)
			{
				gremlin.TakeResource(touched);
			}
		}
	}
}
