/*
 * Holds the old and new scene names and the loading start timestamp.
 */
namespace com.elroria.Tracking.models
{
    public interface IViewChangeTrackingModel
    {
        string OldScene { get; set; }
        string NewScene { get; set; }
        float LoadingStartTimestamp { get; set; }
    }
}
