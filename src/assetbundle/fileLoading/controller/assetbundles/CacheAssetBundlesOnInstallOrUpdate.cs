using System;
using UnityEngine;
using strange.extensions.command.impl;
using com.elroria.ggLog;
using com.elroria.assetbundle.fileLoading.vo.assetVersionJson;
using System.Collections;
using com.elroria.assetbundle.utils.helpers;
using System.Diagnostics;
using com.elroria.assetbundle.utils.json;
using com.elroria.environment.path.data;
using com.elroria.actionRTS.assetbundle.enums;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.utils.services;
using System.Collections.Generic;
using System.IO;
using com.elroria.assetbundle.fileLoading.model.assetBundles;
using com.elroria.environment.environments;
using com.elroria.externalLogging.vos;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.Tracking.signals;

namespace com.elroria.assetbundle.fileLoading.controller.assetbundles
{
    /// <summary>
    /// After a fresh install or an app version change, copies the bundles bundled in streaming
    /// assets into the engine cache. Success is recorded in user prefs so it runs once per app
    /// version.
    /// </summary>
    public class CacheAssetBundlesOnInstallOrUpdate : Command
    {
        [Inject]
        public IEnvironment Environment { get; set; }
        
        [Inject]
        public IRoutineRunner RoutineRunner { get; set; }

        [Inject]
        public IEnvironmentData EnvironmentData { get; set; }

        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public AssetBundleModel AssetBundleModel { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        private List<string> assetBundleCacheList;

        private bool _areAllBundlesCachedSuccessfully = true;

        /// <summary>
        /// Android style jar URL into the APK's assets folder.
        /// </summary>
        private string StreamingAssetsPath = "jar:file://" + Application.dataPath + "!/assets"; 

        /// <summary>
        /// 400 MB (400 × 1024 × 1024).
        /// </summary>
        private const int MaximumCacheDiskSpaceInBytes = 419430400;
        private const string localLoadProtocol = @"file://"; //Using File Protocol directly is much faster than going over the network

        public override void Execute()
        {
            AssetBundleManager.Init();

            Caching.maximumAvailableDiskSpace = MaximumCacheDiskSpaceInBytes;

            bool shouldCacheBundlesOnAppStart = (UserPrefsService.IsAssetBundleCachedAfterInstall == false || 
                                                UserPrefsService.LastAppVersionWhenBundlesWereCached != ApplicationConstants.AppVersion);

            string versionJsonFilePath = StreamingAssetsPath + "/version.json";

            // When no caching is needed the command is never retained, so it finishes at once.
            if (shouldCacheBundlesOnAppStart)
            {
                // Released from the version file callback, or after the last bundle reports in.
                Retain();

                RoutineRunner.StartCoroutine(GetVersionJsonFileContent(versionJsonFilePath, (versionJsonFileContent) =>
                {
                    if (string.IsNullOrEmpty(versionJsonFileContent) == false)
                    {
                        LoadAssetBundlesIntoUnityCache(versionJsonFileContent);
                    }
                    else
                    {
                        Release();
                    }
                }));
            }
        }

        private void LoadAssetBundlesIntoUnityCache(string versionJsonFileContent)
        {
            TrackClientFunnelSignal.Dispatch("ASSET_BUNDLE_CACHING_START");

            string streamingAssetsPlatformPath = Path.Combine(StreamingAssetsPath, EnvironmentData.Platform);
            VersionJsonVO versionJsonVo = JsonTools.BuildAssetsVersionJsonVo(versionJsonFileContent);

            if (versionJsonVo != null)
            {
                assetBundleCacheList = GetNamesOfAssetBundlesToCache(versionJsonVo);

                string[] bundlesToCache = assetBundleCacheList.ToArray();

                // The coroutines are all started at once. Each one removes its name from
                // assetBundleCacheList, and the one that finds the list empty finalizes.
                if (bundlesToCache.Length > 0)
                {
                    for (int i = 0; i < bundlesToCache.Length; i++)
                    {
                        string assetBundleName = bundlesToCache[i];
                        string assetBundlePath = Path.Combine(streamingAssetsPlatformPath, assetBundleName);

                        RoutineRunner.StartCoroutine(CacheSingleAssetBundle(assetBundleName, assetBundlePath, versionJsonVo, OnAssetBundleCached));
                    }
                }
                else
                {
                    //No Asset Bundles to Cache, Cleanup
                    OnAssetBundleCached(null, true, versionJsonVo);
                }       
            } 
            else 
            {
                // A version of -2 keeps the version field out of the log.
                LogToSplunk("Asset Bundle Caching Could not parse external Json Version", ApplicationConstants.AppVersion, null, null, -2, 0, null, LogType.Error);
                Release();
            }
        }

        private IEnumerator CacheSingleAssetBundle(string assetBundleName, string assetBundlePath, VersionJsonVO streamingVersionJson, Action<string, bool, VersionJsonVO> onAssetBundleCached)
        {
            int assetBundleVersion = 0;
            if (streamingVersionJson.ExternalFile.ContainsKey(assetBundleName))
            {
                // Throws if a version string is not an integer, and the coroutine then dies before
                // reporting. A missing entry uses version 0.
                assetBundleVersion = int.Parse(streamingVersionJson.ExternalFile[assetBundleName].Version);
            }

            var downloadTimer = new Stopwatch();
            downloadTimer.Start();

            WWW wwwAssetBundleLoader = WWW.LoadFromCacheOrDownload(assetBundlePath, assetBundleVersion);
            AssetBundleManager.AddWWW(assetBundlePath, wwwAssetBundleLoader);

            yield return wwwAssetBundleLoader; // yield while downloading runs in streaming assets

            downloadTimer.Stop();

            bool isCachingSuccess = string.IsNullOrEmpty(wwwAssetBundleLoader.error);
            if (!isCachingSuccess)
            {
                // One failure keeps the success flag in user prefs unset, so caching is retried on
                // the next start.
                _areAllBundlesCachedSuccessfully = false;
                LogToSplunk("Asset Bundle Caching Failed ", ApplicationConstants.AppVersion, assetBundleName, assetBundlePath, assetBundleVersion, downloadTimer.ElapsedMilliseconds, wwwAssetBundleLoader.error, LogType.Error);
            }  
            else if (wwwAssetBundleLoader.assetBundle != null)
            {
                AssetBundleModel.SetAssetBundle(assetBundleName, wwwAssetBundleLoader.assetBundle);
                LogToSplunk("Finished Caching Asset Bundle ", ApplicationConstants.AppVersion, assetBundleName, assetBundlePath, assetBundleVersion, downloadTimer.ElapsedMilliseconds, wwwAssetBundleLoader.error, LogType.Log);
            }
            else
            {
                LogToSplunk("Asset Bundle Download Success, but No Asset Bundle Found ", ApplicationConstants.AppVersion, assetBundleName, assetBundlePath, assetBundleVersion, downloadTimer.ElapsedMilliseconds, wwwAssetBundleLoader.error, LogType.Warning);
            }

            downloadTimer.Reset();

            // Must come before the callback, because OnAssetBundleCached decides completion from
            // the list being empty.
            assetBundleCacheList.Remove(assetBundleName);

            if(onAssetBundleCached != null)
            {
                onAssetBundleCached(assetBundleName, isCachingSuccess, streamingVersionJson);
            }
        }

        private void OnAssetBundleCached(string assetBundleName, bool isCachingSuccess, VersionJsonVO streamingVersionJson)
        {
            // Earlier callbacks do nothing. Only the call that finds no bundles left releases the
            // command.
            if (assetBundleCacheList == null || assetBundleCacheList.Count <= 0)
            {
                if (_areAllBundlesCachedSuccessfully)
                {
                    UserPrefsService.IsAssetBundleCachedAfterInstall = true;
                    UserPrefsService.LastAppVersionWhenBundlesWereCached = ApplicationConstants.AppVersion;

                    string asseVersionJsonStringToCache = JsonTools.WriteJson(streamingVersionJson);
                    if (!string.IsNullOrEmpty(asseVersionJsonStringToCache))
                    {
                        string persistentDataFolderPath = Application.persistentDataPath;
                        if (string.IsNullOrEmpty(persistentDataFolderPath))
                        {
                            persistentDataFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                        }
                        // This snapshot of versions is compared against on the next update to
                        // cache only bundles that changed.
                        string assetVersionJsonPath = Path.Combine(persistentDataFolderPath, Environment.Name + "Versions.json");
                        File.WriteAllText(assetVersionJsonPath, asseVersionJsonStringToCache);
                        GGLog.Log("Created Local Copy of Asset Version Files: "+ assetVersionJsonPath, LogMessageType.Assets);
                    }

                    TrackClientFunnelSignal.Dispatch("ASSET_BUNDLE_CACHING_SUCCESS");
                }
                else
                {
                    TrackClientFunnelSignal.Dispatch("ASSET_BUNDLE_CACHING_FAILED");
                    LogToSplunk("Asset Bundle Caching was not successful for all bundles, Caching will be attempted again on app start", ApplicationConstants.AppVersion, null, null, -2, 0, null, LogType.Warning);
                }

                Release();
            }
        }

        /// <summary>
        /// On an error the callback gets null, which the caller treats as "nothing to cache". An
        /// empty path never invokes the callback, so the command would stay retained.
        /// </summary>
        private IEnumerator GetVersionJsonFileContent(string versionFilePath, Action<string> onVersionFileLoaded)
        {
            if (!string.IsNullOrEmpty(versionFilePath))
            {
                var downloadTimer = new Stopwatch();
                downloadTimer.Start();

                WWW wwwVersionJsonLoader = new WWW(versionFilePath);
                yield return wwwVersionJsonLoader;

                downloadTimer.Stop();

                string jsonFileContent = null;

                if (string.IsNullOrEmpty(wwwVersionJsonLoader.error))
                {
                    jsonFileContent = wwwVersionJsonLoader.text;
                }
                else
                {
                    LogToSplunk("[Asset Caching] Version File Loading Failed: " + versionFilePath, ApplicationConstants.AppVersion, null, null, -2, downloadTimer.ElapsedMilliseconds, wwwVersionJsonLoader.error, LogType.Error);
                }

                if (onVersionFileLoaded != null)
                {
                    onVersionFileLoaded(jsonFileContent);
                }
            }
        }

        private List<string> GetNamesOfAssetBundlesToCache(VersionJsonVO streamingVersionJson)
        {
            List<string> assetBundleCacheList = new List<string>();

            string persistentDataFolderPath = Application.persistentDataPath;
            if(string.IsNullOrEmpty(persistentDataFolderPath))
            {
                persistentDataFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            }
            string assetVersionJsonPath = Path.Combine(persistentDataFolderPath, Environment.Name + "Versions.json");
            string assetVersionJsonFileContent = JsonTools.GetVersionJsonFileContent(assetVersionJsonPath);

            // With no install flag or no saved snapshot, every bundle enum name is cached.
            if (!UserPrefsService.IsAssetBundleCachedAfterInstall || string.IsNullOrEmpty(assetVersionJsonFileContent))
            {
                LogToSplunk("Asset Bundle Caching for App Install", ApplicationConstants.AppVersion, null, null, -2, 0, null, LogType.Log);
                //App has not cached any asset bundles, cache them all!
                string[] assetBundleNames = Enum.GetNames(typeof(AssetBundleEnum));
                for (int i = 0; i < assetBundleNames.Length; i++)
                {
                    if (assetBundleNames[i] != "commons_loca")
                    {
                        assetBundleCacheList.Add(assetBundleNames[i]);
                    }
                    else
                    {
                        // Moved to the front of the list so it is started first.
                        assetBundleCacheList.Insert(0, ("commons_loca"));  // commons localization Bundle is smallest bundle and will thus cache very quickly
                    }
                }
            }
            else if (UserPrefsService.LastAppVersionWhenBundlesWereCached != ApplicationConstants.AppVersion)
            {
                LogToSplunk("Asset Bundle Caching for App Update", ApplicationConstants.AppVersion, null, null, -2, 0, null, LogType.Log);
                //Cache any new asset bundles after an update is applied
                VersionJsonVO cachedVersionJson = JsonTools.BuildAssetsVersionJsonVo(assetVersionJsonFileContent);

                if (cachedVersionJson != null)
                {
                    // Keys are copied into an array so the loop does not enumerate the dictionary
                    // directly.
                    string[] streamingFileKeys = new string[streamingVersionJson.ExternalFile.Count];
                    streamingVersionJson.ExternalFile.Keys.CopyTo(streamingFileKeys, 0);

                    for (int j = 0; j < streamingFileKeys.Length; j++)
                    {
                        if (cachedVersionJson.ExternalFile.ContainsKey(streamingFileKeys[j]))
                        {
                            VersionedFileVO cachedFileVO = cachedVersionJson.ExternalFile[streamingFileKeys[j]];
                            VersionedFileVO downloadedFileVO = streamingVersionJson.ExternalFile[streamingFileKeys[j]];
                            // Platform manifest bundles and AssetDatabase are skipped on a version
                            // change. They are cached only when new.
                            if (!IsPlatformAssetBundleOrAssetDatabase(streamingFileKeys[j]) && cachedFileVO.Version != downloadedFileVO.Version)
                            {
                                LogToSplunk("Cache Asset Bundle: " + streamingFileKeys[j] + " | Cached Version: " + cachedFileVO.Version + " | External Version: " + downloadedFileVO.Version, ApplicationConstants.AppVersion, null, null, -2, 0, null, LogType.Log);
                                assetBundleCacheList.Add(streamingFileKeys[j]);
                            }
                        }
                        else
                        {
                            LogToSplunk("Cache New Asset Bundle: " + streamingFileKeys[j], ApplicationConstants.AppVersion, null, null, -2, 0, null, LogType.Log);
                            assetBundleCacheList.Add(streamingFileKeys[j]);
                        }
                    }
                }
                else
                {
                    // An unreadable snapshot yields an empty list, which still marks caching as
                    // successful.
                    LogToSplunk("Asset Bundle Caching Could not parse local cached Json Version", ApplicationConstants.AppVersion, null, null, -2, 0, null, LogType.Error);
                }
            }

            return assetBundleCacheList;
        }

        private void LogToSplunk(string messagePrefix, string appVersion, string assetBundleName, string assetBundlePath, int assetBundleVersion, long downloadTime, string error, LogType logType)
        {
            string logMessage = messagePrefix;

            logMessage +=" | App Version: '" + appVersion + "'";
            logMessage += string.IsNullOrEmpty(assetBundleName) ? string.Empty : " | Name: " + assetBundleName;
            // A version below -1 (the -2 placeholder) is left out. -1 and up are printed.
            logMessage += assetBundleVersion < -1 ? string.Empty: " | Version: " + assetBundleVersion;
            logMessage += " | Download Time: " + downloadTime + " ms";
            logMessage += string.IsNullOrEmpty(assetBundlePath) ? string.Empty : " \n| Path: " + assetBundlePath;
            logMessage += string.IsNullOrEmpty(error) ? string.Empty : " \n| Error: " + error;

            // only track errors and warnings
            if(logType == LogType.Error || logType == LogType.Warning)
            {
                // Only errors and warnings are sent as external events. Every message still goes
                // to the Assets log.
                ExtLogVO logVO = new ExtLogVO("11000", "11001", logMessage);
                
                // add error to cached version splunk event
                if(!string.IsNullOrEmpty(assetBundleName))
                {
                    logVO.LogData.AddField("AssetBundleName", assetBundleName);
                }
                if(!string.IsNullOrEmpty(assetBundlePath))
                {
                    logVO.LogData.AddField("AssetBundlePath", assetBundlePath);
                }
                if(!string.IsNullOrEmpty(error))
                {
                    logVO.LogData.AddField("AssetBundleError", error);
                }
                if(assetBundleVersion > -2)
                {
                    logVO.LogData.AddField("AssetBundleVersion", assetBundleVersion);
                }

                GGLog.Log(logType, logVO, LogMessageType.Splunk);
            }

            GGLog.Log(logType, logMessage, LogMessageType.Assets);
        }

        private bool IsPlatformAssetBundleOrAssetDatabase(string bundleName)
        {
            List<string> notIgnoredBundles = new List<string>(new string[] 
            {
                "ios",
                "android",
                "windows64",
                "AssetDatabase"
            });

            return notIgnoredBundles.Contains(bundleName);
        }
    }
}
