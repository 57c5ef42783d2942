/*
 * Gives an obstacle's length and gaps along z as used by ObstacleManager's layout. A serialized
 * value of zero counts as unset: Size then falls back to 50, and the gaps fall back to 0.
 */
using UnityEngine;

namespace DefaultNamespace.Managers
{
    public class ObstacleSize :MonoBehaviour
    {
        private const float defaultSize = 50;
        private const float defaultStartGap = 0;
        private const float defaultEndGap = 0;
        [SerializeField] private float size;
        [SerializeField] private float startGap;
        [SerializeField] private float endGap;

        public float Size => size == 0 ? ObstacleSize.defaultSize : size;

        public float StartGap => startGap == 0 ? ObstacleSize.defaultStartGap : startGap;

        public float EndGap => endGap == 0 ? ObstacleSize.defaultEndGap : endGap;
    }
}
