/*
 * Detects single and double taps from the left mouse button while isEnabled is set. The first
 * press raises SingleTouch and opens a window of doubleTouchDelay seconds; a second press inside
 * it raises DoubleTouch, so a double tap fires both events. Instance refers to the most recently
 * awakened component.
 */
using System;
using UnityEngine;

namespace Welnora.Core.InputControl
{

    public class TouchManager : MonoBehaviour
    {

        public event Action SingleTouch = () => { };
        public event Action DoubleTouch = () => { };

        public static TouchManager Instance { get; private set; }
        public float doubleTouchDelay = 0.35f;
        public bool isEnabled;

        private TouchState _touchState;
        private float _doubleTouchTime;


        void Awake()
        {
            TouchManager.Instance = this;
        }

        void Start() { }

        void Update()
        {

            if (isEnabled)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    if (_touchState == TouchState.None)
                    {
                        _touchState = TouchState.Single;
                        _doubleTouchTime = Time.time;
                        SingleTouch();
                    }
                    else if (_touchState == TouchState.Single)
                    {
                        _touchState = TouchState.None;
                        DoubleTouch();
                    }
                }

                // Expiry is checked after press handling in the same frame. With the default 0.35,
                // presses at 1.0 and 1.3 form a double tap, and a press arriving on the first
                // frame past the window still counts as the second tap.
                if (_touchState == TouchState.Single && Time.time - _doubleTouchTime > doubleTouchDelay)
                    _touchState = TouchState.None;
            }
            else
            {
                // Disabling drops any pending first tap.
                _touchState = TouchState.None;
            }
        }

    }

}
