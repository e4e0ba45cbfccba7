/*
 * String keys for the fields of external log entries, each constant holding the exact field name a
 * value is sent under, plus the base URL of the logging API.
 */
namespace com.elroria.externalLogging.config
{
    public static class ExtLogKeyConstants
    {
        public const string API_URL = "https://logging.strategy-client.example";
        /// <summary>
        /// Each value is the field name itself, so renaming a constant changes nothing in the logs,
        /// while editing a string changes the field name that is used.
        /// </summary>
        public const string KeyGameId = "gameId";
        public const string KeyUsedCDN = "cdn";
        public const string KeyClientVersion = "clientVersion";
        public const string KeyCountryCode = "countrCode";
        public const string KeyPlayerId = "playerId";
        public const string KeyNetworkId = "networkId";
        public const string KeyInstance = "instance";
        public const string KeyConnectionType = "connectionType";
        public const string KeyDeviceType = "deviceType";
        public const string KeyIsDebugVersion = "isDebugVersion";
        /// <summary>
        /// The device hardware keys use short names such as cpu and mem_size instead of the camel
        /// case that most keys use.
        /// </summary>
        public const string KeyProcessorType = "cpu";
        public const string KeyGPUMemory = "gpu_mem";
        public const string KeyGPUName = "gpu";
        public const string KeySystemMemory = "mem_size";
        public const string KeyOS = "os";
        public const string KeyEventId = "eventId";
        public const string KeySuberrorId = "subErrorId";
        public const string KeyErrorText = "errorText";
        /// <summary>
        /// Constant names and key strings differ in places, as with KeyTutorial and isInTutorial,
        /// so search by the string when matching log fields.
        /// </summary>
        public const string KeyTutorial = "isInTutorial";
        public const string KeyFirstSessionAfterUpdate = "firstSessionAfterUpdate";
        public const string KeyFirstLoadInSession = "firstLoadInSession";
        public const string KeyServerIP = "serverIP";
        public const string KeyServerZone = "serverZone";
        public const string KeyStackTrace = "stackTrace";
        public const string KeyErrorCode = "errorCode";
        public const string KeyScene = "scene";
        public const string KeyDialogs = "dialog";
        public const string KeyXMLVersionClient = "clientXmlVersion";
        public const string KeyXMLVersionServer = "serverXmlVersion";
        public const string KeyServerVersion = "serverVersion";
        public const string KeyIAB = "iabKey";
        public const string KeyStore = "store";
        /// <summary>
        /// These three keys give asset bundle loading results as a success rate and as failed and
        /// total counts.
        /// </summary>
        public const string KeyAssetBundleSuccessRate = "successRate";
        public const string KeyAssetBundlesFailed = "failedAssetBundles";
        public const string KeyAssetBundlesTotal = "totalAssetBundles";
        public const string KeyPlayerLevel = "playerLevel";
        public const string KeyDefenseMapId = "defenseMapId";
        public const string KeyDescription = "description";
        /// <summary>
        /// The four asset bundle detail keys begin with an upper-case letter, unlike the rest, and
        /// must be matched with that exact case.
        /// </summary>
        public const string KeyAssetBundleName = "AssetBundleName";
        public const string KeyAssetBundlePath = "AssetBundlePath";
        public const string KeyAssetBundleError = "AssetBundleError";
        public const string KeyAssetBundleVersion = "AssetBundleVersion";
        /// <summary>
        /// The old and new database versions go under two separate keys.
        /// </summary>
        public const string KeyDatabaseOldVersion = "databaseOldVersion";
        public const string KeyDatabaseNewVersion = "databaseNewVersion";
        public const string KeyHelpDialogContent = "helpDialogContent";
        public const string KeyHelpDialogTrigger = "helpDialogTrigger";
    }
}
