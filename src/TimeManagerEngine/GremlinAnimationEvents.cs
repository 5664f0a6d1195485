/*
 * Forwards the PickUpResource animation event to the assigned Gremlin.
 */
using UnityEngine;

namespace TimeManagerEngine {
	public class GremlinAnimationEvents : MonoBehaviour {
	
		public Gremlin m_TargetUnit;
		
		public void PickUpResource()
        {
			m_TargetUnit.PickUpResource();
		}
	}
}
