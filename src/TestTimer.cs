/*
 * Counts elapsed frame time once StartTimer has been called and shows it as whole seconds in
 * TimerCountText.
 */
using System.Xml.Serialization;
using UnityEngine;
using TimeManagerEngine;
using UnityEngine.UI;

public class TestTimer : MonoBehaviour
{
    public Text TimerCountText;

    private float _timeCount;
    private bool work;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (work)
        {
            _timeCount += Time.deltaTime;
            // The cast drops the fraction, so 2.9 seconds shows as "2".
            TimerCountText.text = ((int)_timeCount).ToString();
        }
    }

    public void StartTimer()
    {
        work = true;
    }
}
