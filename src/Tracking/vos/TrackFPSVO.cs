namespace com.elroria.Tracking.vos
{
    /// <summary>
    /// Result of one frame rate measurement: average, lowest and highest fps and the window
    /// length in whole seconds.
    /// </summary>
    public class TrackFPSVO
    {
        public float Fps { get; set; }
        public int MinFps { get; set; }
        public int MaxFps { get; set; }
        public int MeasurementDuration { get; set; }
    }
}
