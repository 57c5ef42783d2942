/*
 * A frame-polled timer component that raises Elapsed once Duration seconds have passed since
 * StartTimer. It then either restarts or stops, depending on isRepeatable. Create builds it on a
 * new GameObject, and the timer stays idle until StartTimer is called.
 */
using System;
using UnityEngine;

namespace Welnora.Core.Utils
{
    public class PlexTimer : MonoBehaviour
    {
        public bool isRepeatable;
        public float Duration { get; set; }
        
        private bool _isStarted;
        private float _startTime;

        /// <summary>
        /// Starts with an empty handler, so Elapsed can be invoked without a null check.
        /// </summary>
        public event Action Elapsed = () => {};

        void Awake()
        {

        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

            if (_isStarted)
            {
                // Fires on the first frame after Duration has passed. A non-repeatable timer then
                // stops.
                if (Time.time - _startTime > Duration)
                {
                    Elapsed();
                    if (isRepeatable)
                    {
                        // Restarts from the frame the timer fired on, so any overshoot past
                        // Duration adds to each interval rather than being carried over.
                        _startTime = Time.time;
                    }
                    else
                    {
                        StopTimer();
                    }
                }
            }
        }

        public static PlexTimer Create(string timerName, float timerDuration)
        {
            var gameObject = new GameObject(timerName);
            var timer = gameObject.AddComponent<PlexTimer>();
            timer.Duration = timerDuration;
            // The timer is not started yet; StartTimer must be called before it can fire.
            return timer;
        }

        public void StartTimer()
        {
            _isStarted = true;
            // Calling this again restarts the countdown from now.
            _startTime = Time.time;
        }

        public void StopTimer()
        {
            _isStarted = false;
        }

    }
}
