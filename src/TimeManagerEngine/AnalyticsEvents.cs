/*
 * Holds analytics event names as static string properties. SendEvent has an empty body, so calling
 * it has no effect and no event is sent.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class AnalyticsEvents 
    {
        // EVENT START 
        public static string m_StartGame
        { get { return "Start Game"; } }

        public static void SendEvent( string _eventName )
        {
        }
        // EVENT END

        // EVENT LEVEL START
        public static string m_LevelStars
        { get { return "Level - Stars: "; } }

        public static string m_RestartLevel
        { get { return "Restart Level: "; } }

        public static string m_PlayingOnLevel
        { get { return "Playing On Level: "; } }

        public static string m_ZoomUsed
        { get { return "Zoom Used"; } }
        // EVENT LEVEL END
    }
}
