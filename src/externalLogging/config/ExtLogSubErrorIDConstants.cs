/*
 * Sub-error codes for external logs, kept as strings and grouped by area: the leading digits name
 * the area and the last three number the error within it, so 5003 is error 3 of area 5.
 */
using System;

namespace com.elroria.externalLogging.config
{
    public static class ExtLogSubErrorIDConstants
    {
        /// <summary>
        /// Unknown is four zeros and belongs to no area.
        /// </summary>
        public const string Unknown = "0000";

        /// <summary>
        /// Area 1: encoding and decoding, plus key and fallback storage failures on Android and
        /// iOS.
        /// </summary>
        public const string EncodingFailed = "1001";
        public const string DecodingFailed = "1002";
        public const string AndroidRemoveFallbackFailed = "1003";
        public const string AndroidLoadFallbackFailed = "1004";
        public const string AndroidSaveFallbackFailed = "1005";
        public const string AndroidUnknownKey = "1006";
        public const string IOSKeychainSaveFailed = "1007";

        /// <summary>
        /// Area 2 holds only the format exception.
        /// </summary>
        public const string FormatException = "2001";

        /// <summary>
        /// Area 3: network connection state and webservice request failures.
        /// </summary>
        public const string NetworkConfigurationVOIsNull = "3001";
        public const string ConnectionTimeout = "3002";
        public const string ConnectionError = "3003";
        public const string AlreadyConnected = "3004";
        public const string Disconnected = "3005";
        public const string WebserviceRequestFailed = "3006";
        public const string DisconnectedByPause = "3007";

        /// <summary>
        /// Area 4: login, registration and missing player.
        /// </summary>
        public const string LoginEmailFailed = "4001";
        public const string LoginPasswordFailed = "4002";
        public const string RegisterFailed = "4003";
        public const string PlayerDoesNotExist = "4004";

        /// <summary>
        /// Area 5: version files and cached or external file loading, including the asset bundle
        /// success rate.
        /// </summary>
        public const string ReadCachedVersionsFailed = "5001";
        public const string LoadCachedFileFailed = "5002";
        public const string VersionFilesNotLoaded = "5003";
        public const string LoadExternalFileFailed = "5004";
        public const string MalformedVersionsException = "5005";
        public const string FileIDNotFoundException = "5006";
        public const string AssetBundleSuccessRate = "5007";

        /// <summary>
        /// Area 6: shop connection and purchases.
        /// </summary>
        public const string ShopConnectionFailed = "6001";
        public const string PurchaseFailed = "6002";

        /// <summary>
        /// Area 7 mixes generic and Unity errors with a plain Info code.
        /// </summary>
        public const string GenericError = "7001";
        public const string UnityError = "7002";
        public const string Info = "7003";

        /// <summary>
        /// Area 8: server request and response errors.
        /// </summary>
        public const string ServerResponseError = "8001";
        public const string ServerRequestFailed = "8002";

        /// <summary>
        /// Area 9: saving preferences on iOS and Android.
        /// </summary>
        public const string IOSPreferenceSaveError = "9001";
        public const string AndroidPreferenceSaveError = "9002";

        /// <summary>
        /// From area 10 on the codes have five digits, so they do not sort numerically as text:
        /// "10001" comes before "2001".
        /// </summary>
        public const string ClientVersionTooOld = "10001";
        public const string ClientVersionTooNew = "10002";
        public const string XMLVersionTooOld = "10003";
        public const string XMLVersionTooNew = "10004";

        /// <summary>
        /// Area 11: asset bundle caching and missing assets.
        /// </summary>
        public const string AssetBundleCachingFailed = "11001";
        public const string AssetNotFound = "11002";

        public const string DefenseAutoLayout = "12001";

        /// <summary>
        /// Area 13 holds database events such as creation and migration next to a database error.
        /// </summary>
        public const string DatabaseCreated = "13001";
        public const string DatabaseMigrated = "13002";
        public const string DatabaseJournalFileRemoved = "13003";
        public const string DatabaseError = "13004";

        /// <summary>
        /// Areas 14 and 15 each hold a single code.
        /// </summary>
        public const string HelpDialogShown = "14001";
        public const string ReceivedNullAchievements = "15001";
    }
}
