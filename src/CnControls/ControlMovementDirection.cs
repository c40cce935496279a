/*
 * Bit flags for movement axes, where Both equals Horizontal combined with Vertical.
 */
namespace CnControls
{
    [System.Flags]
    public enum ControlMovementDirection
    {
        Horizontal = 1,
        Vertical = 2,
        Both = 3
    }
}
