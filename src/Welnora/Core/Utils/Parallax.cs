/*
 * Holds objects in numbered layer containers under a root that follows the camera. Each layer
 * above 0 is shifted against the camera's x by an amount that shrinks with the layer index, giving
 * deeper layers less apparent motion.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welnora.Core.Utils
{
    public class Parallax : MonoBehaviour {

        public float parallaxFactor;
        public Primitive2D cameraContainer;
        List<Primitive2D> containers = new List<Primitive2D>();

        public void AddObject(GameObject objectToAdd, int index)
        {
            // Creates unnamed containers lazily until the index exists. Example: adding at index 3
            // on an empty list creates containers 0 to 3.
            while (containers.Count <= index)
            {
                var newContainer = new GameObject().AddComponent<Primitive2D>();
                newContainer.transform.parent = gameObject.transform;
                containers.Add(newContainer);
            }
            objectToAdd.transform.parent = containers[index].transform;
        }

        void Update()
        {
            // The root tracks the camera, so layer 0, which is never offset, moves fully with it.
            transform.position = cameraContainer.transform.position;
            for(int i = 1; i < containers.Count; i++) {
                // Example: with parallaxFactor 2 and camera x 10, layer 1 gets x -5 and layer 2
                // gets x -2.5.
                containers[i].x = -cameraContainer.x / (parallaxFactor * i);
            }
        }

    }
}
