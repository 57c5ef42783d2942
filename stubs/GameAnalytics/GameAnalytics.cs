// Stand-in for the GameAnalytics service (GameAnalyticsSDK): nothing is sent anywhere; each event is printed.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Debug.Log("GameAnalytics: initialized");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02, int score)
        {
            Debug.Log("GameAnalytics: " + progressionStatus + " " + progression01 + " " + progression02 + " score " + score);
        }
    }
}
