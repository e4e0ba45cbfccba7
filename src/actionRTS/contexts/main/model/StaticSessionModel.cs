namespace com.elroria.actionRTS.contexts.main.model
{
    /// <summary>
    /// Session state that must outlive a context restart, so it is kept in static fields for the
    /// whole process.
    /// </summary>
    public static class StaticSessionModel
    {
        /// <summary>
        /// True until the first game join of the process; a restart of the contexts keeps it false.
        /// </summary>
        public static bool IsLoadedForTheFirstTime = true;

        /// <summary>
        /// Set once the saved build version differs from the running one.
        /// </summary>
        public static bool IsFirstSessionAfterUpdate;

        /// <summary>
        /// Number of game state (client funnel) events sent in this process.
        /// </summary>
        public static int GameStateCount;
    }
}
