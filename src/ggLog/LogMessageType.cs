/*
 * Log categories as bit flags, one bit each from bit 0 to bit 20, so a filter can combine any set
 * of categories.
 */
using System;

namespace com.elroria.ggLog
{
    /// <summary>
    /// Flags marks the values as combinable, e.g. Network | Audio is 1 + 64 = 65.
    /// </summary>
    [Flags]
    public enum LogMessageType
    {
        Network = (1 << 0),
        FileLoading = (1 << 1),
        UserInterface = (1 << 2),
        Worldmap = (1 << 3),
        GameLogic = (1 << 4),
        Localization = (1 << 5),
        Audio = (1 << 6),
        Assets = (1 << 7),
        Tracking = (1 << 8),
        StrangeIOC = (1 << 9),
        Preferences = (1 << 10),
        Tutorial = (1 << 11),
        Balancing = (1 << 12),
        Database = (1 << 13),
        ServerSync = (1 << 14),
        GameEntitySystem = (1 << 15),
		Payment = (1 << 16),
		Device = (1 << 17),
		Splunk = (1 << 18),
        AssetBundleManager = (1 << 19),
        /// <summary>
        /// Bit 20 is the highest in use, so a new category needs 1 &lt;&lt; 21 to stay distinct.
        /// </summary>
        GoogleGameService = (1 << 20),

        /// <summary>
        /// Every category, for filters that let all messages through.
        /// </summary>
        All = ~0
    }
}
