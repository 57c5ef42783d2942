/*
 * Holds an obstacle back until its holder comes on screen. HideObstacle must run after the
 * obstacle is parented to the holder, because it takes child 0 as the obstacle. It then pushes the
 * bounds check forward by half the obstacle's length on z and calls Activate when the holder is
 * reported in screen.
 */
using Welnora.Core.Utils;
using UnityEngine;
using UnityEngine.PlayerLoop;
using Utils;

namespace DefaultNamespace.Managers
{
    public class ObstacleHolder : MonoBehaviour
    {
        private Transform _obstacle;
        public void HideObstacle()
        {
            _obstacle = transform.GetChild(0);

            var listener = GetComponent<ScreenBoundsListener>();
            // For a Size of 50, the offset is (0, 0, 25), which places the checked point at the
            // obstacle's far end rather than its centre.
            listener.Offset = new Vector3(0, 0, _obstacle.GetComponent<ObstacleSize>().Size / 2);
            listener.InScreenEvent += OnInScreen;
            listener.OutOfScreenEvent += OutOfScreen;
        }

        void OutOfScreen()
        {
        }

        void OnInScreen()
        {
            _obstacle.GetComponent<Obstacle>().Activate();
        }
    }
}
