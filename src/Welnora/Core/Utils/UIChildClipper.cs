using System.Collections;
using UnityEngine;

namespace Welnora.Core.Utils
{
    /// <summary>
    /// Hides children of an object on view screen (not parent/window bounds, actual view-screen bounds)
    /// </summary>
    public class UIChildClipper : MonoBehaviour
    {
        [SerializeField]
        private Vector2 _screenMargin;
        private Rect _screenRect;

        [SerializeField]
        private float _interval = 0.1f;

        private void Awake()
        {
            SetScreenRect();
            ScreenObserver.OrientationChanged += OnOrientationChanged;
            StartCoroutine(Clip());
        }

        private void OnOrientationChanged(Orientation obj)
        {
            SetScreenRect();
        }

        private void SetScreenRect()
        {
            // The rectangle is in screen pixels, grown by the margin on every side, and is rebuilt
            // only when the orientation changes.
            _screenRect = new Rect(-_screenMargin.x,
                -_screenMargin.y,
                Screen.width + _screenMargin.x * 2,
                Screen.height + _screenMargin.y * 2);
        }

        IEnumerator Clip()
        {
            Vector3[] corners = new Vector3[4];

            while (true)
            {
                // Checks run every _interval seconds, not every frame.
                yield return new WaitForSeconds(_interval);
                // Every direct child must have a RectTransform.
                foreach (Transform t in transform)
                {
                    // Get worlds anchors of rect transform of item
                    t.GetComponent<RectTransform>().GetWorldCorners(corners);

                    // Keep in assigned view screen rect
                    bool overlaps = false;
                    foreach (var point in corners)
                    {
                        // A child stays active if any of its four corners lies inside the
                        // rectangle.
                        overlaps |= _screenRect.Contains(point);
                    }
                    // Hide items that pass the clipping border
                    t.gameObject.SetActive(overlaps);
                }
            }
        }
    }
}
