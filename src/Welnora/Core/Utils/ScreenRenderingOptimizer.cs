/*
 * Turns 2D colliders on or off to match whether their object hierarchy is currently seen by a
 * camera. UpdateColliders walks a caller-owned list, removes null or destroyed entries in place,
 * and applies the visibility test to every remaining object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Welnora.Core.Utils
{
    public static class ScreenRenderingOptimizer
    {
        /// <summary>
        /// Searches depth-first and returns true as soon as this object or any descendant has a
        /// Renderer that some camera sees.
        /// </summary>
        static bool Visible(GameObject item)
        {
            //Search for renderer
            var renderer = item.GetComponent<Renderer>();
            if (renderer && renderer.isVisible)
            {
                return true;
            }

            // Looking in child objects
            foreach (Transform child in item.transform)
            {
                if (Visible(child.gameObject))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Applies the same state to every Collider2D in the hierarchy, not just the root.
        /// </summary>
        static void EnableColliders(GameObject item, bool enable = true)
        {
            var collider = item.GetComponent<Collider2D>();
            if (collider)
            {
                collider.enabled = enable;
            }

            // Looking in child objects
            foreach (Transform child in item.transform)
            {
                EnableColliders(child.gameObject, enable);
            }
        }

        /// <summary>
        /// Updates the colliders enabled state only when they visible on the screen
        /// </summary>
        /// <param name="gameobjects">Game objects</param>
        public static void UpdateColliders(List<GameObject> gameobjects)
        {
            var index = gameobjects.Count;
            // Walks backwards so RemoveAt does not shift items not yet visited. E.g. with three
            // items where index 1 is removed, index 0 is still reached next.
            while (index-- > 0)
            {
                var gameObject = gameobjects[index];
                if (gameObject == null)
                {
                    gameobjects.RemoveAt(index);
                }
                else
                {
                    EnableColliders(gameObject, Visible(gameObject));
                }
            }
        }
    }
}
