using UnityEngine;
using TimeManagerEngine;

namespace TimeManagerEngine
{
    public class CopyrightText : MonoBehaviour
    {
        public tk2dTextMesh copyrightText;
        public UnityEngine.UI.Text m_CopyrightText;

    	void Start ()
        {
            // The tk2d mesh assigned in the inspector takes priority. Otherwise the UI Text is
            // looked up; if neither exists nothing is written.
            if(copyrightText)
            {
           	    copyrightText.text = ProjectSettings.I.copyright;
        	    copyrightText.Commit();
            }
            else
            {
                m_CopyrightText = GetComponent<UnityEngine.UI.Text>();
                if(m_CopyrightText)
                {
                    m_CopyrightText.text = ProjectSettings.I.copyright;
                }
            }
    	}
    }
}
