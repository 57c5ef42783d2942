using Welnora.Core.Profile;

namespace Profile
{
    /// <summary>
    /// A profile subclass whose persistable setup only calls the base UserProfile.
    /// </summary>
    public class SheepRushUserProfile : UserProfile
    {
        protected override void SetupPersistables()
        {
            base.SetupPersistables();
        }
    }
}
