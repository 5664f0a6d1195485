using UnityEngine;

namespace TimeManagerEngine
{
	/// <summary>A spot where one unit stands to work; free while CurrentWorker is null.</summary>
	[System.Serializable]
	public class WorkPoint
	{
		public Transform visualPoint;
		public Unit CurrentWorker;
	}
}
