/*
 * Turns left-mouse press, hold and release into swipe and drag events in world space. Update
 * records the press time and position. While the button is held, it fires DRAG on each frame the
 * pointer moves more than minDragOffset on either axis. On release, if the gesture was quick
 * enough, it classifies the total offset into ANY plus horizontal and vertical direction events.
 * Positions are converted through Camera.main, so a main camera must exist while input is handled.
 */
using UnityEngine;

namespace Welnora.Core.InputControl
{

    public class SwipeControl : MonoBehaviour
    {

        public float maxSwipeTime = 0.5f;
        public float minSwipeDistance = 1f;
        public float minDragOffset = 0.01f;

        private float _time = 0f;
        private bool _pressed = false;

        private Vector2 _pressPos = Vector2.zero;
        private Vector2 _releasePos = Vector2.zero;
        private Vector2 _swipeOffset = Vector2.zero;

        private Vector2 _dragOffset = Vector2.zero;
        private Vector2 _currentPosition = Vector2.zero;

        #region Events

        public delegate void SwipeEvent(SwipeControl sender);

        public event SwipeEvent UP;
        public event SwipeEvent DOWN;
        public event SwipeEvent LEFT;
        public event SwipeEvent RIGHT;
        public event SwipeEvent DRAG;
        public event SwipeEvent ANY;

        #endregion

        #region Void Functions

        void Start()
        {
            _time = Time.time;
        }

        #endregion

        public Vector2 PressPosition
        {
            get
            {
                // Converted on every read, so a camera move between press and release shifts the
                // computed press point.
                return Camera.main.ScreenToWorldPoint(_pressPos);
            }
        }

        public Vector2 releasePos
        {
            get { return _releasePos; }
        }

        public Vector2 currentPosition
        {
            get { return _currentPosition; }
        }


        public Vector2 direction
        {
            get
            {
                return _swipeOffset;
            }
        }
        public Vector2 dragOffset
        {
            get { return _dragOffset;
            }
        }

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                _time = Time.time;
                _pressPos = Input.mousePosition;
                _currentPosition = PressPosition;
                _pressed = true;
            }


            //Dragging
            if (_pressed == true)
            {
                if (Input.GetMouseButtonUp(0))
                {
                    _pressed = false;
                    //Protection from long swipe gesturess
                    if (Time.time - _time > maxSwipeTime)
                        return;

                    _releasePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    //Offset
                    _swipeOffset = _releasePos - PressPosition;
                    // Distance since the last drag frame, not since the press.
                    _dragOffset = _releasePos - _currentPosition;


                    // Each axis is tested separately, so a diagonal swipe can raise both a
                    // horizontal and a vertical event. For example, an offset of (2, -0.5) with
                    // minSwipeDistance 1 raises ANY and RIGHT only.
                    bool isX = Mathf.Abs(_swipeOffset.x) > minSwipeDistance;
                    bool isY = Mathf.Abs(_swipeOffset.y) > minSwipeDistance;
                    //if either of them triggered
                    if (isX || isY)
                    {
                        if (ANY != null)
                            ANY(this);
                    }

                    //X
                    if (isX)
                    {
                        if (_swipeOffset.x > 0)
                        {
                            if (RIGHT != null)
                                RIGHT(this);
                        }
                        else
                        {
                            if (LEFT != null)
                                LEFT(this);
                        }
                    }
                    //Y
                    if (isY)
                    {
                        if (_swipeOffset.y > 0)
                        {
                            if (UP != null)
                                UP(this);
                        }
                        else
                        {
                            if (DOWN != null)
                                DOWN(this);
                        }
                    }
                }
                else
                {
                    // _dragOffset briefly holds the previous position so the next lines can turn
                    // it into the per-frame movement.
                    _dragOffset = _currentPosition;
                    _currentPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    _swipeOffset = _currentPosition - PressPosition;
                    // This branch also runs on the press frame, with the pointer where it was
                    // pressed, so the delta is near zero and DRAG normally waits for real
                    // movement.
                    _dragOffset = _currentPosition - _dragOffset;

                    bool isX = Mathf.Abs(_dragOffset.x) > minDragOffset;
                    bool isY = Mathf.Abs(_dragOffset.y) > minDragOffset;

                    if (isX || isY)
                    {
                        if (DRAG != null)
                            DRAG(this);
                    }
                }
            }
        }

        void OnDisable()
        {
            // Clears the pressed flag so a release missed while disabled cannot leave a gesture
            // half open when the component is re-enabled.
            Reset();
        }

        /// <summary>
        /// Leaves _currentPosition and _time untouched; the next press overwrites both.
        /// </summary>
        public void Reset()
        {
            _pressed = false;
            _pressPos = Vector2.zero;
            _releasePos = Vector2.zero;
            _swipeOffset = Vector2.zero;
            _dragOffset = Vector2.zero;
        }

    }

}
