/*
 * A lazily created singleton that holds the loaded user profile and its CommonStates. The first
 * access to Instance builds the profile, loads it and then creates the data managers. Reset clears
 * the CommonStatesData and InventoryData persistables.
 */
using Welnora.Core.Persistance;
using Welnora.Core.Profile;

namespace Profile
{
    public class GameState
    {
        private static GameState _instance;

        public UserProfile UserProfile { get; set; }

        public CommonStates CommonStates { get; private set; }

        public static GameState Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameState();
                    _instance.Init();
                }

                return _instance;
            }
        }

        private void Init()
        {
            UserProfile = new SheepRushUserProfile();
            // The profile is loaded before CommonStates is built on it.
            UserProfile.LoadProfile();
            InitDataManagers();
        }

        private void InitDataManagers()
        {
            CommonStates = new CommonStates(UserProfile);
        }

        public void Reset()
        {
            UserProfile.ResetPersistable<CommonStatesData>();
            UserProfile.ResetPersistable<InventoryData>();
        }
    }
}
