/*
 * Base for profile-backed managers: stores the UserProfile and requires subclasses to implement
 * SaveState.
 */
using Welnora.Core.Persistance;

namespace Welnora.Core.Profile {
    public abstract class StateManager {
        protected readonly UserProfile _userProfile;

        public StateManager(UserProfile userProfile) {
            _userProfile = userProfile;
        }

        abstract protected void SaveState();
    }
}
