/*
 * Stores the best score, skin id and current level as integers in the profile's CommonStatesData,
 * each under a fixed key. Every setter saves the persistable straight away. Every getter returns 0
 * when its key has never been set.
 */
using Welnora.Core.Persistance;
using Welnora.Core.Profile;

namespace Profile
{
    public class CommonStates : StateManager
    {
        private const string BestScoreKey = "BestScore";
        private const string SkinId = "SkinId";
        private const string CurrentLevelKey = "CurrentLevel";

        public CommonStates(UserProfile userProfile) : base(userProfile)
        {
        }

        public void SetCurrentLevel(int currentLevel)
        {
            CommonStatesData.SetInt(CurrentLevelKey, currentLevel);
            // Saving follows each set, so every call writes the persistable once.
            SaveState();
        }

        public int GetCurrentLevel()
        {
            return CommonStatesData.GetInt(CurrentLevelKey, 0);
        }

        public void SetBestScore(int bestScore)
        {
            CommonStatesData.SetInt(BestScoreKey, bestScore);
            SaveState();
        }

        public int GetBestScore()
        {
            return CommonStatesData.GetInt(BestScoreKey, 0);
        }

        public void SetSkin(int skinId)
        {
            CommonStatesData.SetInt(SkinId, skinId);
            SaveState();
        }

        public int GetSkin()
        {
            return CommonStatesData.GetInt(SkinId, 0);
        }

        /// <summary>
        /// The persistable is fetched from the profile on each access rather than cached in a
        /// field.
        /// </summary>
        private CommonStatesData CommonStatesData => _userProfile.GetPersitable<CommonStatesData>();

        protected override void SaveState()
        {
            _userProfile.SavePersistable<CommonStatesData>();
        }
    }
}
