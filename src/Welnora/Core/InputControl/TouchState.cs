/*
 * Touch count states: none, single or double.
 */
namespace Welnora.Core.InputControl
{
    public enum TouchState
    {
        None,
        Single,
        Double
    }
}
