/*
 * Holds static Android and iOS app key strings and a static Init whose body is empty, so calling
 * it does nothing.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class AppodealController 
    {
        #region CONST

        [SerializeField]
        private static string m_AndroidAppKey = "YOUR_ANDROID_APP_KEY";
        [SerializeField]
        private static string m_iOSAppKey = "YOUR_IOS_APP_KEY";

        #endregion

        #region PUBLIC_METHODS

        public static void Init()
        {
        }

        #endregion
    }
}
