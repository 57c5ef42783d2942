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

        private void OnDestroy()
        {
            ScreenObserver.OrientationChanged -= OnOrientationChanged;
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
                    // A child stays active if its rectangle, from the bottom-left to the top-right
                    // corner, overlaps the screen rectangle, even when it covers all of it.
                    bool overlaps = _screenRect.Overlaps(new Rect(corners[0].x, corners[0].y,
                        corners[2].x - corners[0].x, corners[2].y - corners[0].y));
                    // Hide items that pass the clipping border
                    t.gameObject.SetActive(overlaps);
                }
            }
        }
    }
}
