/*
 * Hides its object when TaskManager reports that all tasks are completed. The handler is detached
 * only in OnDestroy, not when the object is hidden.
 */
using UnityEngine;
using TimeManagerEngine;

public class CloseWindowEvents : MonoBehaviour {

	void Start () {
		
		TaskManager.Instance.event_tasksCompleted += OnFinishPanel;
	}	

	void OnDestroy()
	{
		TaskManager.Instance.event_tasksCompleted -= OnFinishPanel;
	}

	private void OnFinishPanel()
	{
		this.gameObject.SetActive(false);
	}
}
