namespace com.elroria.network.worldassignment.config
{
    /// <summary>
    /// Where the world assignment web service is and how long to wait for it.
    /// </summary>
    public interface IWorldAssignmentConfiguration
    {
        /// <summary>
        /// Base URL of the service; the endpoint paths are added after it.
        /// </summary>
        string Url { get; set; }

        /// <summary>
        /// Seconds to wait for one attempt.
        /// </summary>
        float Timeout { get; set; }

        /// <summary>
        /// Attempts made after the first one fails.
        /// </summary>
        uint MaxRetryCount { get; set; }
    }
}
