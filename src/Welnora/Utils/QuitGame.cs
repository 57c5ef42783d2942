/*
 * Android-only double-back-to-exit handling. The first Escape press, which Unity reports for the
 * Android back button, shows a "Press again to quit" toast, and a second press within a second
 * quits the app. It calls into the Android activity through Unity's Java bridge, so it works only
 * on Android.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welnora.Utils
{
    public class QuitGame : MonoBehaviour
    {
        /// <summary>
        /// Maximum seconds between two presses for the second one to quit.
        /// </summary>
        private const int DeltaPressDuration = 1;
        private AndroidJavaObject _currentActivity;
        private AndroidJavaObject _toast;
        /// <summary>
        /// Starts at -1 so that a press early in the session is compared against a time before
        /// startup.
        /// </summary>
        private float _lastPressedTime = -1;

        private void Start()
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            var context = _currentActivity.Call<AndroidJavaObject>("getApplicationContext");
            // Android widgets must be created on the UI thread, so the toast is built inside
            // runOnUiThread.
            _currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(()=> 
                {
                    var toastClass = new AndroidJavaClass("android.widget.Toast");
                    _toast = toastClass.CallStatic<AndroidJavaObject>("makeText", context, "Press again to quit", toastClass.GetStatic<int>("LENGTH_SHORT"));
                }));
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Example: presses at 5.0 s and 5.8 s are 0.8 s apart, so the app quits. A second
                // press at 6.5 s would instead show the toast again.
                if (Time.time - _lastPressedTime <= DeltaPressDuration)
                {
                    _currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => 
                        {
                            _toast.Call("cancel");
                        }));
                    Application.Quit();
                }
                else
                {
                    _currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => 
                        {
                            _toast.Call("show");
                        }));
                }

                // Updated on every press, so each press starts a new window for the next one.
                _lastPressedTime = Time.time;
            }
        }

    }
}
