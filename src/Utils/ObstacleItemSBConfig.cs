/*
 * Static offsets in the order of the four UpdateBounds parameters: a region extended 200 px left
 * and right and 100 px down and up.
 */
namespace Utils
{
    public static class ObstacleItemSBConfig
    {
        public static float xOffset = -200;
        public static float yOffset = -100;
        public static float wOffset = 200;
        public static float hOffset = 100;
    }
}
