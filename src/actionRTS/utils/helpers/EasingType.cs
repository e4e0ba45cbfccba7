/*
 * Easing curves: step, linear, sine, and polynomial curves of power two to five.
 */
namespace com.elroria.actionRTS.utils.helpers
{
    public enum EasingType
    {
        Step,
        Linear,
        Sine,
        Quadratic,
        Cubic,
        Quartic,
        Quintic
    }
}
