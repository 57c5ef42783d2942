/*
 * Serializable list of level results. Levels stays null until the first AddLevelData, and adding
 * the same level twice keeps both entries.
 */
using System;
using System.Collections.Generic;

namespace Welnora.Core.Persistance {
	[Serializable]
	public class ProgressData {

        public List<LevelData> Levels {
            get { return _levels; }
        }

        public void AddLevelData(LevelData ld) {
            if (_levels == null) {
                _levels = new List<LevelData>();
            }
            _levels.Add(ld);
        }

        List<LevelData> _levels;

        public static string persistanceId = "progress";      
	}
}
