/*
 * Steps through Animator descriptions with Show and Hide triggers. After the last one it asks
 * ComicsManager to move to the next list, and deactivates itself one second later.
 */
using UnityEngine;
using System.Collections;

public class ComicsList : MonoBehaviour
{
    public Animator[] DescriptionText;
    
    private string ShowTrigger = "Show";
    private string HideTrigger = "Hide";
    
    
    private int _currentDescription = 0;
	
    /// <summary>
    /// Index 0 is the description showing at the start. With three descriptions, calls show 1 and
    /// then 2; the third call hands over, and ComicsManager then hides description 2 through
    /// HidePrevDescription.
    /// </summary>
    public void GoToNextDescription()
    {
        ++_currentDescription;
        if (_currentDescription < DescriptionText.Length)
        {
            HidePrevDescription();
            ShowNextDescription();
        }
        else
        {
            ComicsManager.Instance.GoToNextList();
            StartCoroutine(CloseList());
        }
    }

    public void HidePrevDescription()
    {
        DescriptionText[_currentDescription - 1].SetTrigger(HideTrigger);
    }

    public void ShowNextDescription()
    {
        DescriptionText[_currentDescription].SetTrigger(ShowTrigger);
    }

    private IEnumerator CloseList ()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
