/*
 * Polls the main camera on every physics step and raises ScreenSizeChange when its pixel size or
 * orthographic size differs from the last snapshot. Awake takes the first snapshot, with previous
 * and current size equal. Each change moves the current size into previous before recording the
 * new values.
 */
using UnityEngine;

namespace Welnora.Core.Utils
{
    public class ScreenManager : MonoBehaviour
    {
        /// <summary>
        /// The empty default handler lets Invoke run with no subscribers.
        /// </summary>
        public event System.Action<ScreenSizeChangedArgument> ScreenSizeChange = delegate { };

        public class ScreenSizeChangedArgument
        {
            public Vector2 PreviousSize { get; set; }
            public Vector2 CurrentSize { get; set; }
            public float OrthographicSize { get; set; }
        }

        void Awake()
        {
            name = "ScreenEvent";
            ScreenSizes = new ScreenSizeChangedArgument();
            Vector2 newScreeSize = new
                Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight);

            // This is an alias of the same object, so both assignments write into one snapshot.
            ScreenSizeChangedArgument screenSizes =
                ScreenSizes;
            ScreenSizes.CurrentSize = newScreeSize;
            screenSizes.PreviousSize = newScreeSize;
            ScreenSizes.OrthographicSize = Camera.main.orthographicSize;
        }

        void FixedUpdate()
        {
            if (Camera.main != null && (Camera.main.orthographicSize !=
                ScreenSizes.OrthographicSize ||
                Camera.main.pixelWidth != ScreenSizes.CurrentSize.x ||
                Camera.main.pixelHeight != ScreenSizes.CurrentSize.y
                ))
            {
                ScreenSizes.OrthographicSize =
                    Camera.main.orthographicSize;
                ScreenSizes.PreviousSize = ScreenSizes.CurrentSize;
                ScreenSizes.CurrentSize = new
                    Vector2(Camera.main.pixelWidth, Camera.main.pixelHeight);
                // The same argument object is passed on every change, so a subscriber that keeps
                // it will see later values.
                ScreenSizeChange.Invoke(ScreenSizes);
            }
        }

        private ScreenSizeChangedArgument ScreenSizes { get; set; }
    }
}
