/*
 * Keeps the level's task list in step with TaskManager. Start subscribes UpdateTasks to the
 * task-changed event and caches each label's parent, plus per-slot finished and animating flags
 * sized to tasks.Length. UpdateTasks walks the task slots: it writes the remaining count for open
 * tasks, moves an extra-type task into its own separate label, and starts a sweep animation when a
 * normal task reaches zero. When that animation ends, the slot is marked finished and UpdateTasks
 * runs again once no slot is still animating. The task grid layout is rebuilt after slots are
 * handled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine {
public class TasksPanel : MonoBehaviour {
#region data
	public tk2dSpriteCollectionData taskIconsAtlas;
	public tk2dTextMesh[] tasks;
	public tk2dTextMesh[] SpareTasks;
	public tk2dBaseSprite[] tasksIcons;
	public ParticleSystem[] tasksEndEffect;

    private GameObject[] tasksParent;
	private bool[] isTaskAnimate;
	private bool[] isTaskFinished;
	private int taskTotalAmount;

	private Vector3 startTaskPos = new Vector3( -470, 125,  0 );
	private Vector3 currTaskPos = Vector3.zero;
	private float offCol = 60;
	private float offRow = -75;
	private float maxPosX = 700;
	private int i;
	public GameObject ExtraTaskParent;
	public tk2dTextMesh ExtraTask;
	public GameObject ExtraTaskIcon;
	public TaskGrid TaskGridRef;
	
    private Bounds textBoundsPrev = new Bounds();
    private Bounds textBoundsCurr = new Bounds();

    private int ExtraTaskNumber = -1;
    private int _epsilon = 20; // оффсет.
#endregion
    //============================================================================================
    void Start()
    {
        // From here on, UpdateTasks runs on every task change that TaskManager reports.
        TaskManager.Instance.event_taskChanged += UpdateTasks;

        tasksParent = new GameObject[tasks.Length];
        isTaskFinished = new bool[tasks.Length];
        isTaskAnimate = new bool[tasks.Length];
        for (i = 0; i < tasks.Length; i++)
        {
            // The parent object is what gets hidden when a slot is unused, finished, or shown
            // through the separate extra-task label.
            tasksParent[i] = tasks[i].transform.parent.gameObject;
            isTaskFinished[i] = false;
            isTaskAnimate[i] = false;

        }

        TaskGridRef.BuidGridOnEditor();
    }
    //============================================================================================
    void UpdateTasks()
    {
        // Slots are indexed the same way in TaskManager's arrays and in this panel's arrays, so
        // taskType must have no more entries than tasks.
        for (i = 0; i < TaskManager.Instance.taskType.Length; i++)
        {
            // Slots that are already finished, or whose type is NONE, go to the else branch, which
            // hides them.
            if (!isTaskFinished[i] && TaskManager.Instance.taskType[i] != (int)TaskType.NONE)
            {
                // Remaining equals required minus collected, clamped at 0. For example, 10
                // required with 7 collected gives 3, while 12 collected gives 0 and counts as
                // complete.
                taskTotalAmount = Mathf.Max(0, TaskManager.Instance.taskAmount[i] - TaskManager.Instance.taskHaveAmount[i]);
                if (taskTotalAmount > 0)
                {
                    // The inline colour codes switch colour between the task name and the count in
                    // parentheses.
                    tasks[i].text = "^cFFFF" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.Instance.taskType[i])) + "^c00DF  (" + taskTotalAmount.ToString() + ")";
                    SpareTasks[i].text = tasks[i].text;
                    SpareTasks[i].Commit();
                    // The same text also goes to the spare label. If the main label's estimated
                    // height is more than _epsilon (20) greater than the spare's, the spare is
                    // shown instead. For example, heights of 90 and 60 differ by 30, so the spare
                    // is used.
                    if (tasks[i].GetEstimatedMeshBoundsForString(tasks[i].text).size.y - SpareTasks[i].GetEstimatedMeshBoundsForString(SpareTasks[i].text).size.y > _epsilon)
                    {
                        SpareTasks[i].GetComponent<MeshRenderer>().enabled = true;
                        tasks[i].GetComponent<MeshRenderer>().enabled = false;
                    }
                    // An extra-type task is shown only in the separate ExtraTask label. Its own
                    // row is hidden and its index is remembered so that completing it takes the
                    // short path below.
                    if (TaskManager.IsExtraTask(TaskManager.Instance.taskType[i]))
                    {
                        tasksParent[i].SetActive(false);
                        ExtraTaskParent.SetActive(true);
                        ExtraTaskNumber = i;
                        ExtraTask.text = tasks[i].text;
                        float sizeX = ExtraTask.GetEstimatedMeshBoundsForString(ExtraTask.text).size.x;
                        // The icon is placed at minus half the estimated text width, keeping its y
                        // and z. For example, a width of 300 puts it at x = -150.
                        ExtraTaskIcon.transform.localPosition = new Vector3(-0.5f * sizeX, ExtraTaskIcon.transform.localPosition.y, ExtraTaskIcon.transform.localPosition.z);
                    }
                }
                else
                {
                    // This flag stops a slot whose completion sweep is already running from
                    // starting a second one on later events.
                    if (!isTaskAnimate[i])
                    {
                        // The extra task gets no animation. It is marked finished at once and its
                        // label hidden, and continue skips the commit and grid rebuild below.
                        if (i == ExtraTaskNumber)
                        {
                            TaskManager.I.taskAmount[i] = 0;
                            isTaskAnimate[i] = false;
                            isTaskFinished[i] = true;
                            AudioManager.I.PlaySound(AudioClipId.sound_task_completed);
                            ExtraTaskParent.SetActive(false);
                            continue;
                        }
                        else
                        {
                            // The count shown here is always 0, because taskTotalAmount was
                            // clamped. The text gets a different colour code for the completed
                            // look.
                            tasks[i].text = "^c440F" + LocalizationManager.GetLocalizedString(GameConsts.TaskToString(TaskManager.Instance.taskType[i])) + " (" + taskTotalAmount.ToString() + ")";
                            TaskManager.I.taskAmount[i] = 0;
                            isTaskAnimate[i] = true;
                            // isTaskFinished is set only when this coroutine ends, so until then
                            // the slot keeps its text and stays out of the hide branch.
                            StartCoroutine(IE_AnimTaskEnd(i));
                            AudioManager.I.PlaySound(AudioClipId.sound_task_completed);
                        }
                    }
                }
                tasks[i].Commit();
                UpdateTaskPosition(i);
            }
            else
            {
                // A hidden slot that holds an extra-type task also hides the extra label.
                if (TaskManager.IsExtraTask(TaskManager.Instance.taskType[i]))
                {
                    ExtraTaskParent.SetActive(false);
                }
                TaskManager.I.taskAmount[i] = 0;

                tasksParent[i].SetActive(false);
                // The grid is rebuilt for each such slot on every call, not just once per call.
                TaskGridRef.BuidGridOnEditor();
            }
        }
    }
    //============================================================================================
    void UpdateTaskPosition(int index)
    {
        TaskGridRef.BuidGridOnEditor();
    }
    //============================================================================================
    IEnumerator IE_AnimTaskEnd( int index )
    {
        Bounds textBounds = tasks[ index ].GetEstimatedMeshBoundsForString( tasks[ index ].text );

        Vector3 startEffectPos = tasks[ index ].transform.localPosition;
        Vector3 endEffectPos = startEffectPos;
        // The effect sweeps from the label's local position to the right by the estimated text
        // width, then back again.
        endEffectPos.x += textBounds.size.x;

        Vector3 effectPos = startEffectPos;
        effectPos.z = tasksEndEffect[ index ].transform.localPosition.z;

        // Movement is 300 units times AppTimer's guiDTime each frame. For example, a 600-wide text
        // takes about 2 s each way if guiDTime is in seconds.
        float moveEffectSpeed = 300;
        float dir = 1;

        tasksEndEffect[ index ].gameObject.SetActive( true );
        tasksEndEffect[ index ].Play();
        
        while( tasksEndEffect[ index ].isPlaying )
        {
            effectPos.x += dir * moveEffectSpeed * AppTimer.I.guiDTime;

            // Passing the right end clamps the position there and reverses direction. Passing the
            // start on the way back clamps, reverses and stops the particle system, after which
            // the loop runs until isPlaying reports false.
            if( dir > 0 && effectPos.x > endEffectPos.x )
            {
                effectPos.x = endEffectPos.x;
                dir *= -1;
            }
            else if( dir < 0 && effectPos.x < startEffectPos.x )
            {
                effectPos.x = startEffectPos.x;
                dir *= -1;
                tasksEndEffect[ index ].Stop();
            }

            tasksEndEffect[ index ].transform.localPosition = effectPos;
            // Yielding 0 waits one frame.
            yield return 0;
        }
        
        // Marking the slot finished and clearing its text sends the slot to the hide branch on
        // later UpdateTasks calls.
        isTaskFinished[ index ] = true;
        isTaskAnimate[ index ] = false;

        tasks[ index ].text = string.Empty;
        tasks[ index ].Commit();

        // UpdateTasks is re-run only when no slot is still animating. So several tasks finishing
        // close together trigger one refresh, after the last sweep ends.
        bool isNeedUpdate = true;
        foreach( bool val in isTaskAnimate)
        {
            if( val == true )
            {
                isNeedUpdate = false;
                break;
            }
        }
        if( isNeedUpdate )
        {
            UpdateTasks();
        }
    }
}
}
