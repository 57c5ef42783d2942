/*
 * Builds a fixed, ordered list of level definitions once per instance and hands them out by index.
 * Once the index runs past the list, it returns the last definition. It also holds two road size
 * constants.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Gameplay.Level {
    public class Config {
        private readonly List<LevelConfig> _allLevels;

        public Config() {
            // Order matters: list position is the level index, so Level1 is index 0 and the list
            // holds 37 entries.
            _allLevels = new List<LevelConfig> {
                Levels.Level1(),
                Levels.Level2(),
                Levels.Level3(),
                Levels.Level4(),
                Levels.Level5(),
                Levels.Level6(),
                Levels.Level7(),
                Levels.Level8(),
                Levels.Level9(),
                Levels.Level10(),
                Levels.Level11(),
                Levels.Level12(),
                Levels.Level13(),
                Levels.Level14(),
                Levels.Level15(),
                Levels.Level16(),
                Levels.Level17(),
                Levels.Level18(),
                Levels.Level19(),
                Levels.Level20(),

                Levels.Level21(),
                Levels.Level22(),
                Levels.Level23(),
                Levels.Level24(),
                Levels.Level25(),
                Levels.Level26(),
                Levels.Level27(),
                Levels.Level28(),
                Levels.Level29(),
                Levels.Level30(),
                
                Levels.Level31(),
                Levels.Level32(),
                Levels.Level33(),
                Levels.Level34(),
                Levels.Level35(),
                Levels.Level36(),
                Levels.Level37(),
            };
        }

        public LevelConfig GetLevel(int currentLevel) {
            // Expects a zero-based index; e.g. 36 returns Level37, and 40 also returns Level37
            // instead of failing.
            return currentLevel < _allLevels.Count ? _allLevels[currentLevel] : _allLevels.Last();
        }

        public const float RoadBlockSize = 56;
        /// <summary>
        /// Exactly twice RoadBlockSize.
        /// </summary>
        public const float RoadRiverSize = 112;
    }    
}
