/*
 * Static offsets in the order of the four UpdateBounds parameters that only raise the top edge by
 * 200 px.
 */
namespace Utils
{
    public static class ObstacleSBConfig
    {
        public static float xOffset = 0;
        public static float yOffset = 0;
        public static float wOffset = 0;
        public static float hOffset = 200;
    }
}
