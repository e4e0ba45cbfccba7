namespace com.elroria.Tracking.config
{
    /// <summary>
    /// Game state names of client funnel events sent from more than one place or kept apart from
    /// their sender.
    /// </summary>
    public static class TrackingGameStateConstants
    {
        public const string RateMe_DialogShown = "RATEME_DIALOG_SHOWN";
        public const string RateMe_HighRating = "RATEME_HIGH_RATING";
        public const string RateMe_LowRating = "RATEME_LOW_RATING";
        public const string RateMe_Skip = "RATEME_SKIP";
    }
}
