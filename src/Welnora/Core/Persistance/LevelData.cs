/*
 * Serializable record of one level's result (id, score and stars), set once through the
 * constructor and exposed read-only.
 */
using System;
namespace Welnora.Core.Persistance {
	[Serializable]
	public class LevelData {
 
        
        public LevelData(string id, int score, int stars) {
            _id = id;
            _score = score;
            _stars = stars;
        }

        public string Id {
            get { return _id; }
        }

        public int Score {
            get { return _score; }
        }

        public int Stars {
            get { return _stars; }
        }

        private string _id;
        private int _score;
        private int _stars;
	}
}
