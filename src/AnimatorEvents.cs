/*
 * Forwards four parameterless public calls to UnityEvents assigned in the Inspector, one each for
 * the start and end of a panel opening and closing. An animation event or any caller can use them
 * to trigger listeners set up in the editor.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimatorEvents : MonoBehaviour
{
    [SerializeField]
    private UnityEvent m_OnStartOpen;
    [SerializeField]
    private UnityEvent m_OnEndOpen;
    [SerializeField]
    private UnityEvent m_OnStartClose;
    [SerializeField]
    private UnityEvent m_OnEndClose;

    public void PanelStartOpenEvent()
    {
        m_OnStartOpen.Invoke();
    }

    public void PanelEndOpenEvent()
    {
        m_OnEndOpen.Invoke();
    }

    public void PanelStartCloseEvent()
    {
        m_OnStartClose.Invoke();
    }

    public void PanelEndCloseEvent()
    {
        m_OnEndClose.Invoke();
    }
}
