// Stand-in for Firebase Analytics: events are logged.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>
        /// Only writes to the Unity log; no event reaches Firebase.
        /// </summary>
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            Debug.Log("Firebase: " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void LogEvent(string name, string parameterName, int parameterValue)
        {
            Debug.Log("Firebase: " + name + " " + parameterName + "=" + parameterValue);
        }
    }
}
