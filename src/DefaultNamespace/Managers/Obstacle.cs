/*
 * Turns an obstacle prefab into a set of physics parts that report collisions as one unit. Awake
 * first collects every object in the hierarchy that has a Rigidbody, including the root itself. It
 * then gives each part a ScreenBoundsListener and an ObstacleItem, subscribes to each item's
 * collisions, stamps the parts with a shared parent id, and leaves the obstacle inactive. Parts
 * must be gathered before components are added, and ObstacleItem must exist before listeners and
 * ids are set. Activate later shows the obstacle and notifies its behaviours by message.
 */
using System;
using System.Collections.Generic;
using Welnora.Core.Utils;
using UnityEngine;

namespace DefaultNamespace.Managers
{
    public class Obstacle : MonoBehaviour
    {
        /// <summary>
        /// Filled once in Awake and never changed afterwards; ObstacleMover, SelfTarget and
        /// SmartObstacle all act on this list.
        /// </summary>
        public List<Transform> Parts { get; private set; }
        public ObstacleDifficultyType Difficulty;
        /// <summary>
        /// The empty default delegate lets OnCollision invoke it with no null check even when
        /// nobody has subscribed.
        /// </summary>
        public Action<GameObject> CollisionEvent = (a) => { };


        public void Awake()
        {
            InitParts();
            AddComponentToAllParts<Utils.ScreenBoundsListener>();
            AddComponentToAllParts<ObstacleItem>();
            AddListeners();
            InitProperties();

            gameObject.SetActive(false);
        }

        private void InitProperties()
        {
            foreach (var t1 in Parts)
            {
                // Every part of one obstacle gets the same string, so ObstacleItem can ignore
                // collisions between parts of the same obstacle.
                t1.GetComponent<ObstacleItem>().ParentHashCode = this.GetHashCode().ToString();
            }
        }

        private void AddComponentToAllPartsIfDoesntExist<T>() where T : MonoBehaviour
        {
            Parts.ForEach((t) =>
            {
                if (t.gameObject.GetComponent<T>() == null)
                {
                    t.gameObject.AddComponent<T>();
                }
            });
        }

        private void AddComponentToAllParts<T>() where T : MonoBehaviour
        {
            // Adds the component whether or not the part already has one.
            Parts.ForEach((t) => { t.gameObject.AddComponent<T>(); });
        }

        private void AddListeners()
        {
            Parts.ForEach(t => { t.GetComponent<ObstacleItem>().CollisionEvent += OnCollision; });
        }

        private void OnCollision(GameObject go)
        {
            CollisionEvent(go);
        }

        private void InitParts()
        {
            Parts = new List<Transform>();
            
            Iterate(transform);
        }

        private void Iterate(Transform parent)
        {
            // GetComponentsInChildren includes the parent's own Transform, so a Rigidbody on the
            // root makes the root a part too.
            var childCount = parent.GetComponentsInChildren<Transform>();
            foreach (var child in childCount)
            {
                if (child.GetComponent<Rigidbody>() != null)
                {
                    Parts.Add(child);
                }
            }
        }

        public void Activate()
        {
            gameObject.SetActive(true);
            // DOTween runs the broadcast 0.1 seconds after the object is re-enabled. The message
            // reaches every component on this object and its descendants that defines
            // ObstacleActivated, such as ObstacleMover and SelfTarget. DontRequireReceiver avoids
            // an error when none does.
            DG.Tweening.DOVirtual.DelayedCall(0.1f, () =>
            {
                BroadcastMessage("ObstacleActivated", SendMessageOptions.DontRequireReceiver);
            });
        }
    }
}
