/*
 * Holds string event ids for external log categories and maps each id to the LogMessageType used
 * for local logging. Ids step by 1000, and sub-error ids such as 10001 or 7001 fall within their
 * category's range.
 */
using System.Collections.Generic;
using com.elroria.ggLog;

namespace com.elroria.externalLogging.config
{
	public static class ExtLogEventIDConstants
	{
		public const string Preferences = "1000";
		public const string XMLSerializing = "2000";
		public const string Server = "3000";
		public const string Account = "4000";
		public const string FileLoading = "5000";
		public const string Payment = "6000";
		public const string Generic = "7000";
		public const string ServerResponse = "8000";
		public const string LocalStorage = "9000";
		public const string VersionCheck = "10000";
		public const string AssetBundleCaching = "11000";
		public const string GameLogic = "12000";
		public const string Database = "13000";
		public const string HelpDialog = "14000";
		public const string GooglePlayServices = "15000";

        /// <summary>
        /// GooglePlayServices has no entry, so it gets the default below. Several ids share a type:
        /// Server and ServerResponse both map to Network, and XMLSerializing and FileLoading both
        /// map to FileLoading.
        /// </summary>
        private static readonly Dictionary<string, LogMessageType> UnityLogTypes = new Dictionary<string, LogMessageType>
        {
            {Preferences, LogMessageType.Preferences},
            {XMLSerializing, LogMessageType.FileLoading},
            {Server, LogMessageType.Network},
            {Account, LogMessageType.ServerSync},
            {FileLoading, LogMessageType.FileLoading},
            {Payment, LogMessageType.Payment},
            {Generic, LogMessageType.GameLogic},
            {ServerResponse, LogMessageType.Network},
            {LocalStorage, LogMessageType.Database},
            {VersionCheck, LogMessageType.ServerSync},
            {AssetBundleCaching, LogMessageType.Assets},
            {GameLogic, LogMessageType.GameLogic},
            {Database, LogMessageType.Database},
            {HelpDialog,LogMessageType.UserInterface},
        };

        public static LogMessageType GetLogMessageType(string eventId)
        {
            LogMessageType message;
            // Unmapped ids, e.g. "15000" or "99", return LogMessageType.Splunk instead of
            // throwing. A null id makes TryGetValue throw ArgumentNullException.
            return UnityLogTypes.TryGetValue(eventId, out message) ? message : LogMessageType.Splunk;
        }
	}
}
