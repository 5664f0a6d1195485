using UnityEngine;
using UnityEngine.UI;
using TimeManagerEngine;

public class CreditsCopyright : MonoBehaviour
{
    public Text ThisText;

    void Start()
    {
        ThisText.text = ProjectSettings.I.copyright;
    }
}
