/*
 * A spot where one unit stands to work; free while CurrentWorker is null.
 */
using UnityEngine;

namespace TimeManagerEngine
{
	[System.Serializable]
	public class WorkPoint
	{
		public Transform visualPoint;
		public Unit CurrentWorker;
	}
}
