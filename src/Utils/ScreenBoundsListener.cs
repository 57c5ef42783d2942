/*
 * On each physics step, checks whether this object's screen position, after subtracting Offset in
 * world space, lies inside Bounds. It raises InScreenEvent or OutOfScreenEvent only when that
 * state changes. Bounds start as the full screen, and UpdateBounds can widen them.
 */
using System;
using UnityEngine;

namespace Utils
{
    public class ScreenBoundsListener : MonoBehaviour
    {
        public bool debug = false;

        public Vector3 Offset { get; set; }

        public Rect Bounds =
            new Rect(0, 0, Screen.width, Screen.height);

        public bool isInScreenBounds = false;

        public Action InScreenEvent = () => { };
        public Action OutOfScreenEvent = () => { };

        void Start()
        {
        }

        public void UpdateBounds(float xOffset, float yOffset, float wOffset, float hOffset)
        {
            Bounds = new Rect(xOffset,
                yOffset,
                Screen.width + wOffset,
                Screen.height + hOffset);
        }

        void FixedUpdate()
        {
            // WorldToScreenPoint gives pixels from the bottom-left corner; Contains ignores depth.
            var pos = Camera.main.WorldToScreenPoint(transform.position - Offset);
            // Only a change of state raises an event; staying inside or outside raises nothing.
            if (!isInScreenBounds && Contains(pos))
            {
                isInScreenBounds = true;
                InScreenEvent();
            }
            else if (isInScreenBounds && !Contains(pos))
            {
                isInScreenBounds = false;
                OutOfScreenEvent();
            }
        }

        /// <summary>
        /// Treats Bounds.width and height as the right and top edges rather than as sizes added to
        /// x and y. For example, an xOffset of -200 and a wOffset of 200 on a 1080-wide screen
        /// accept x from -200 to 1280.
        /// </summary>
        private bool Contains(Vector3 position)
        {
            return position.x >= Bounds.x && position.x <= Bounds.width && position.y >= Bounds.y &&
                   position.y <= Bounds.height;
        }
    }
}
