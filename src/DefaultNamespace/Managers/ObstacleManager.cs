/*
 * Lays out one level's obstacles along z. For each index, a prefab chosen by the config is loaded
 * from Resources and placed inside a new holder at a running z cursor, which then advances by the
 * obstacle's length and gaps. After the loop the total length is written back to the config as the
 * road size. Hard obstacles are each recorded with even odds by their near-edge z. Remove destroys
 * all holders and drops that list.
 */
using System;
using System.Collections.Generic;
using Gameplay.Level;
using Welnora.Core.Utils;
using UnityEngine;
using Utils;
using Random = UnityEngine.Random;

namespace DefaultNamespace.Managers
{
    public class ObstacleManager : MonoBehaviour
    {
        private const float StartObstacleGap = 300;
        private const float EndObstacleGap = 0;

        public List<float> HardObstaclesPosition { get; private set; }

        private LevelConfig _levelsConfig;
        private Transform _obstaclesContainer;
        private float _startZ;
        private List<string> _obstacleNames;
        private float _prevLevelsSize;

        public void Init(LevelConfig levelsConfig)
        {
            _obstacleNames = new List<string>();
            _obstaclesContainer = transform.Find("Obstacles");
            _levelsConfig = levelsConfig;

            GenerateObstacles();
        }

        private void GenerateObstacles()
        {
            _prevLevelsSize = 0;

            HardObstaclesPosition = new List<float>();

            // The first obstacle starts after a 300-unit lead-in.
            _startZ = StartObstacleGap;
            for (var i = 0; i < _levelsConfig.ObstaclesConfig.ObstaclesCount; ++i)
            {
                GenerateObstacle(_levelsConfig, i);
            }
            UpdateRoadSize(_levelsConfig);
            _prevLevelsSize += _startZ;

        }

        private void GenerateObstacle(LevelConfig levelConfig, int index)
        {
            var obstacleId = levelConfig.ObstaclesConfig.GetObstacleId(index, _obstacleNames);

            var ter = (GameObject)Instantiate(Resources.Load("Prefabs/Obstacle/" + obstacleId));
            ter.name = obstacleId;

            var obstacleSize = ter.GetComponent<ObstacleSize>();

            // The cursor moves to the obstacle's centre. With Size 50 and StartGap 0, the first
            // centre lands at 300 + 25 = 325.
            _startZ += obstacleSize.Size / 2 + obstacleSize.StartGap;

            var holder = CreateObstacleHolder(index);
            // _prevLevelsSize is reset to 0 in GenerateObstacles, so during generation this is
            // just the cursor.
            holder.localPosition = new Vector3(0f, 0f, _prevLevelsSize + _startZ);
            // worldPositionStays false keeps the local z just set, so the position is relative to
            // the Obstacles container.
            holder.SetParent(_obstaclesContainer, false);

            ter.transform.SetParent(holder, false);
            ter.transform.localPosition = Vector3.zero;

            // The cursor moves past the far end plus the end gap and the config's gap. With
            // GapSize 20, 325 + 25 + 0 + 20 = 370, so the next 50-long obstacle is centred at 395.
            _startZ += obstacleSize.Size / 2 + obstacleSize.EndGap + levelConfig.ObstaclesConfig.GapSize;
            // This must follow parenting, because HideObstacle reads the holder's first child.
            holder.GetComponent<ObstacleHolder>().HideObstacle();

            InitHardObstaclesHolderList(ter, obstacleSize.Size / 2);

            _obstacleNames.Add(obstacleId);
        }

        private void InitHardObstaclesHolderList(GameObject obstacleGO, float size)
        {
            var obstacle = obstacleGO.GetComponent<Obstacle>();
            if (obstacle.Difficulty == ObstacleDifficultyType.Hard)
            {
                // The integer overload excludes its maximum, so this yields 0 or 1 and each hard
                // obstacle is kept with a 50% chance.
                var random = Random.RandomRange(0, 2);
                if (random == 0)
                {
                    // Uses the holder's world z minus half the length, so the recorded value is
                    // the obstacle's near edge, including the container's offset.
                    HardObstaclesPosition.Add(obstacleGO.transform.parent.position.z - size);
                }
            }
        }

        private Transform CreateObstacleHolder(int index)
        {
            var holderGO = new GameObject();
            holderGO.AddComponent<ObstacleHolder>();
            var listener = holderGO.AddComponent<ScreenBoundsListener>();
            listener.UpdateBounds(ObstacleSBConfig.xOffset, ObstacleSBConfig.yOffset, ObstacleSBConfig.wOffset, ObstacleSBConfig.hOffset);

            holderGO.name = "ObstacleHolder_" + (index + 1);

            return holderGO.transform;
        }

        private void UpdateRoadSize(LevelConfig levelConfig)
        {
            // The trailing GapSize is taken off, so the road ends at the last obstacle's end gap.
            // In the example above, one obstacle gives 370 - 20 = 350.
            levelConfig.ObstaclesConfig.RoadSize = _startZ - levelConfig.ObstaclesConfig.GapSize;
        }

        public void Remove()
        {
            HardObstaclesPosition.Clear();
            // After Remove, the list is null until Init runs generation again.
            HardObstaclesPosition = null;
            _obstaclesContainer.GetChildList().ForEach((child =>
            {
                // Destroy is deferred to the end of the frame, so the holders still exist for the
                // rest of this frame.
                Destroy(child.gameObject);
            }));
        }
    }
}
