/*
 * Screen orientations: portrait or landscape.
 */
namespace Welnora.Core.Utils
{
    public enum Orientation
    {
        Portrait,
        Landscape
    }
}
