/*
 * Every frame, places a Primitive2D's world position relative to a chosen point of the main
 * camera's orthographic view. The point is an anchor, plus an offset that can differ in landscape,
 * with a per-axis mask that leaves some axes untouched. It also reapplies on ScreenManager
 * size-change events and on enable.
 */
using UnityEngine;
using UnityEngine.UI;
using Welnora.Core.Utils;

namespace Welnora.Core.Utils
{
    [RequireComponent(typeof(Primitive2D))]
    public class Positioning2D : MonoBehaviour
    {
        private Primitive2D element;
        [SerializeField]
        private Vector2 _mask = Vector2.one;
        [SerializeField]
        private Vector2 _anchor;
        [SerializeField]
        private Vector2 _position;
        [SerializeField]
        private bool _orientationDependent;
        [SerializeField]
        Vector2 _positionLandscape;

        [SerializeField]
        private bool debug;
        ScreenManager UUevents;

        void Awake()
        {
            element = GetComponent<Primitive2D>();
            // Positions once before subscribing, so the object is placed even if no event ever
            // fires.
            OnScreenSizeChange(null);

            // Requires a scene object named "ScreenEvent" carrying a ScreenManager.
            UUevents = GameObject.Find("ScreenEvent").GetComponent<ScreenManager>();
            UUevents.ScreenSizeChange += OnScreenSizeChange;
        }

        private void OnEnable()
        {
            OnScreenSizeChange(null);
        }

        void OnDestroy()
        {
            UUevents.ScreenSizeChange -= OnScreenSizeChange;
        }

        void OnScreenSizeChange(ScreenManager.ScreenSizeChangedArgument obj)
        {
            float ratio = (float)Camera.main.pixelWidth / (float)Camera.main.pixelHeight;
            Vector2 anchorPoint;
            // orthographicSize is half the view height, so this vector is the view's half width
            // and half height in world units.
            anchorPoint = new Vector2(Camera.main.orthographicSize * ratio, Camera.main.orthographicSize);
            anchorPoint.Scale(_anchor);
            Vector2 cam = anchorPoint + (Vector2)Camera.main.gameObject.transform.position;

            // A width/height ratio above 1 counts as landscape.
            if (_orientationDependent && ratio>1)
            {
                cam += _positionLandscape;
            }
            else
            {
                cam += _position;
            }

            // Example: orthographic size 5, a 16:9 view, anchor (0,-1), camera at the origin,
            // position (0,1) and mask (0,1). Then cam becomes (0,-5)+(0,1) = (0,-4), only y is
            // replaced, and x stays where it was.
            cam.Scale(_mask);
            Vector2 notMoving = element.GlobalPosition;
            notMoving.Scale(Vector2.one - _mask);
            
            // The GlobalPosition setter keeps the world z unchanged.
            element.GlobalPosition = notMoving + cam;
        }

        public void SetToBottom()
        {
            // Pins the object to the bottom edge on y only. The change takes effect on the next
            // Update.
            _anchor = -Vector2.up;
            _mask = Vector2.up;
            _position = Vector2.zero;
        }

        void Update()
        {
            OnScreenSizeChange(null);
        }
    }
}
