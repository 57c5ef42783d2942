/*
 * Merges horizontally adjacent tile objects into one collider. Each accepted part is appended to
 * Parts. The collider then moves to the first part's local position, and ScaleX is set to the part
 * count. The width read from size.x in Awake serves as one part's width.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Welnora.Core.Utils;

namespace Welnora.Core.Platformer2D
{
    public class PlatformCollider : Primitive2D
    {
        public List<GameObject> Parts { get; private set; }

        [SerializeField]
        private float _allowance = 0.01f;
        private float _partWidth;

        void Awake()
        {
            Parts = new List<GameObject>();
            _partWidth = size.x;
            UpdateGeometry();
        }

        public bool AddPart(GameObject part)
        {
            if (ValidPart(part))
            {
                Parts.Add(part);
                UpdateGeometry();
                return true;
            }
            else
            {
                return false;
            }
        }

        private void UpdateGeometry()
        {
            if (Parts.Any())
                transform.localPosition = Parts.First().transform.localPosition;
            ScaleX = Parts.Count;
        }

        private bool ValidPart(GameObject part)
        {
            // The first part is always accepted.
            if (!Parts.Any())
                return true;

            // Only the new part's x is checked, against the last part's right edge plus
            // _allowance. With the last part at 3, width 1 and allowance 0.01, parts up to 4.01
            // join, and any part at a smaller x always joins, so callers must add parts in
            // increasing x order.
            float predictedRightPoint = Parts.Last().transform.localPosition.x + _partWidth + _allowance;
            return predictedRightPoint >= part.transform.localPosition.x;
        }
    }

}
