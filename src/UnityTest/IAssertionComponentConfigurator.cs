/*
 * Write-only setters schedule assertion checks by frame or by time, each with a start, a repeat
 * flag and a frequency, while Component gives read access to the AssertionComponent being
 * configured.
 */
namespace UnityTest
{
    public interface IAssertionComponentConfigurator
    {
        int UpdateCheckStartOnFrame { set; }
        int UpdateCheckRepeatFrequency { set; }
        bool UpdateCheckRepeat { set; }
        float TimeCheckStartAfter { set; }
        float TimeCheckRepeatFrequency { set; }
        bool TimeCheckRepeat { set; }
        AssertionComponent Component { get; }
    }
}
