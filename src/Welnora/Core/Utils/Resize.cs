/*
 * Smoothly animates the local scale toward a target with Vector3.SmoothDamp, starting from each
 * resize call. The animation ends on arrival, or at once when stop snaps to the target.
 */
using UnityEngine;

namespace Welnora.Core.Utils
{
    public class Resize : MonoBehaviour
    {
        /// <summary>
        /// SmoothDamp's running velocity. It is carried between frames and is not reset by resize,
        /// so a new target starts with the previous momentum.
        /// </summary>
        public Vector3 velocity;

        private bool resizee;
        private Vector3 _targetScale;
        float _time;

        public void resize(Vector3 targetScale, float time)
        {
            _targetScale = targetScale;
            // SmoothDamp's smooth time: roughly how many seconds the approach takes.
            _time = time;
            resizee = true;
        }

        public void stop()
        {
            // Snaps straight to the target and halts the animation.
            transform.localScale = _targetScale;
            resizee = false;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (resizee)
            {
                transform.localScale = Vector3.SmoothDamp(transform.localScale, _targetScale, ref velocity, _time);
                // Vector3 equality in Unity is approximate, so the animation ends once the scale
                // is within a tiny distance of the target.
                if (transform.localScale == _targetScale)
                {
                    resizee = false;
                }
            }
        }
    }
}
