/*
 * Tracks screen orientation through a persistent helper object created the first time the class is
 * used. The helper's Update compares screen height and width every frame and raises
 * OrientationChanged when the result differs from the stored orientation.
 */
using System;
using UnityEngine;

namespace Welnora.Core.Utils
{
    public static class ScreenObserver
    {
        static ScreenObserver()
        {
            OrientationChanged = delegate { };

            var monob = new GameObject("[ScreenObserver]");
            GameObject.DontDestroyOnLoad(monob);

            monob.AddComponent<ScreenObserverImpl>();
        }

        public static Orientation Orientation { get; private set; }

        public static event Action<Orientation> OrientationChanged;

        private class ScreenObserverImpl : MonoBehaviour
        {
            void Update()
            {
                // A square screen counts as Landscape; only a height strictly greater than the
                // width gives Portrait.
                var newOrientation = Screen.height > Screen.width ?
                    Orientation.Portrait : Orientation.Landscape;

                if (newOrientation != ScreenObserver.Orientation)
                {
                    ScreenObserver.Orientation = newOrientation;
                    ScreenObserver.OrientationChanged(ScreenObserver.Orientation);
                }
            }
        }
    }
}
