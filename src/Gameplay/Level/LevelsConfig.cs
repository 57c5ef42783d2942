/*
 * Plain data holders describe a level: sheep count, road settings and obstacle layout.
 * ObstaclesConfig maps an obstacle position to an id by walking its slots in order. Each slot
 * covers a run of consecutive indices and either supplies a fixed id or picks one at random,
 * avoiding ids the caller passes in.
 */
using System.Collections.Generic;
using Gameplay.Level;
using UnityEngine;

namespace Gameplay.Level {
    public class LevelConfig {
        public LevelConfig() {
        }

        public int SheepCount { get; set; }

        public RoadConfig RoadConfig { get; set; }

        public ObstaclesConfig ObstaclesConfig { get; set; }
    }

    public class RoadConfig {
        public RoadConfig() {
        }
    }

    public class ObstaclesConfig {
        public ObstaclesConfig() {
        }

        public float GapSize { get; set; }
        public int ObstaclesCount { get; set; }
        public List<ObstacleSlot> ObstacleSlots { get; set; }

        public float RoadSize { get; set; }

        public string GetObstacleId(int index, List<string> skipIds) {
            var slotIndex = 0;
            foreach (var obstacleSlot in ObstacleSlots) {
                // A slot with FixedIndex set spans one index whatever its Count. E.g. slots of
                // Count 3, fixed and Count 2 cover indices 0–2, 3 and 4–5, and index 6 falls
                // through to null.
                var index1 = slotIndex + (obstacleSlot.FixedIndex != null ? 1 : obstacleSlot.Count);
                if (index >= slotIndex && index < index1) {
                    if (obstacleSlot.FixedId != null) {
                        return obstacleSlot.FixedId;
                    }

                    return GetRandomObstacle(obstacleSlot, skipIds);
                }

                slotIndex = index1;
            }

            return null;
        }

        /// <summary>
        /// Picks uniformly among the slot's ids that are not in skipIds. If every id is skipped, it
        /// falls back to any id in the slot, so a result is still returned.
        /// </summary>
        private string GetRandomObstacle(ObstacleSlot slot, List<string> skipIds) {
            var possibleObstacles = new List<string>();
            foreach (var currIds in slot.ObstacleIds) {
                if (!skipIds.Contains(currIds)) {
                    possibleObstacles.Add(currIds);
                }
            }

            if (possibleObstacles.Count > 0) {
                return possibleObstacles[Random.Range(0, possibleObstacles.Count)];
            }

            return slot.ObstacleIds[Random.Range(0, slot.ObstacleIds.Count)];
        }
    }

    public class ObstacleSlot {
        public ObstacleSlot() {
        }

        public int? FixedIndex { get; set; }
        public string FixedId { get; set; }

        public int Count { get; set; }

        public List<string> ObstacleIds { get; set; }
    }
}
