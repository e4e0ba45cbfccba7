namespace com.elroria.Tracking.models.impl
{
    /// <summary>
    /// The scene change in progress: set when a load starts, read when it is tracked.
    /// </summary>
    public class ViewChangeTrackingModel : IViewChangeTrackingModel
    {
        public string OldScene { get; set; }
        public string NewScene { get; set; }
        public float LoadingStartTimestamp { get; set; }
    }
}
