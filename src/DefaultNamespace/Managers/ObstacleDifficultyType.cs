/*
 * Two obstacle difficulty values, Easy and Hard, in that order.
 */
namespace DefaultNamespace.Managers
{
    public enum ObstacleDifficultyType
    {
        Easy,
        Hard
    }
}
