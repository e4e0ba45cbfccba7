/*
 * Loads one requested file, either by downloading it or by reading a copy cached on disk, and
 * hands the result to the injected response callback. Execute first rewrites the request's Path,
 * then picks the cached or the download route by comparing local and server versions. A download
 * waits in the model's priority queue until no higher priority is queued. It reuses any WWW
 * already registered under the same path, stores bytes or version data on success and records
 * download statistics. A failed read of the cached copy falls back to the download route, and all
 * loading runs as coroutines on the injected routine runner.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.assetbundle.fileLoading.enums;
using com.elroria.assetbundle.fileLoading.model;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.assetbundle.fileLoading.vo.assetVersionJson;
using com.elroria.assetbundle.utils.helpers;
using com.elroria.ggLog;
using com.elroria.environment.environments;
using com.elroria.environment.path.model;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.controller
{
    using System.Collections.Generic;
    using com.elroria.actionRTS.utils.services;
    using System.Linq;

    internal class FileRequestCommand : Command
    {
        [Inject]
        public IFileDataModel FileDataModel { private get; set; }

        [Inject]
        public FileRequestVO FileRequestVO { private get; set; }

        [Inject]
        public FileResponseDelegate ResponseCallback { private get; set; }

        [Inject]
        public IEnvironmentPathModel EnvironmentPathModel { private get; set; }

        [Inject]
        public IEnvironment Environment { private get; set; }

        [Inject]
        public IRoutineRunner RoutineRunner { get; set; }

        /// <summary>
        /// Set when a download begins and used both as the request URL and in the failure warning.
        /// </summary>
        private string externalUrl;

        private const string LocalFileProtocolPrefix = "file:";

        public override void Execute()
        {
            // While the model ignores requests, the command returns before PreparePath and the
            // response callback is never invoked for this request.
            if (FileDataModel.IgnoreRequests)
            {
                return;
            }

            // Runs before either route, because both the download and the cached-file lookup read
            // FileRequestVO.Path.
            PreparePath();

            if (!FileRequestVO.IsCachingEnabled)
            {
                RoutineRunner.StartCoroutine(LoadExternalFile());
            }
            else
            {
                LoadFileWithCaching();
            }
        }

        private void LoadFileWithCaching()
        {
            string serverVersion = FileDataModel.GetExternalVersion(FileRequestVO.FileName);
            string cachedVersion = FileDataModel.GetLocalVersion(FileRequestVO.FileName);
            bool isAssetBundles = FileRequestVO.FileID == ExternalFileID.AssetBundles;
            
            if (string.IsNullOrEmpty(cachedVersion) || serverVersion != cachedVersion || isAssetBundles)
            {
                GGLog.Log("Downloading Asset Bundle: '" + FileRequestVO.FileName + "' | Local Version: " + cachedVersion 
                    + " | Remote Version: " + serverVersion, LogMessageType.FileLoading);
                RoutineRunner.StartCoroutine(LoadExternalFile());
            }
            else
            {
                RoutineRunner.StartCoroutine(LoadInternalFile());
            }
        }

        private IEnumerator LoadExternalFile()
        {
            FileDataModel.AddFileToPriorityQueue(FileRequestVO);
            // Re-checked once per frame. A lower-priority request stays parked while any higher
            // priority is queued and starts once those have left the queue.
            while (FileRequestVO.Priority < FileDataModel.HighestQueuedPriority)
            {
                yield return null;
            }

            externalUrl = ConvertPathToURL(FileRequestVO.Path);

            var downloadTimer = new Stopwatch();
            downloadTimer.Start();

            var fileVersion = 0;
            VersionedFileVO fileVO;

            // fileVersion stays 0 when no external versions are loaded, when the file has no
            // entry, or when its version text is not an integer, because int.TryParse writes 0 on
            // failure. For example, "12" gives 12.
            if (FileDataModel.ExternalVersions != null && FileDataModel.ExternalVersions.Files.TryGetValue(FileRequestVO.FileName, out fileVO))
            {
                int.TryParse(fileVO.Version, out fileVersion);
            }

            // If a request is already registered for this path, it is awaited instead of starting
            // a second download for the same file.
            WWW www = AssetBundleManager.GetWWWRequest(FileRequestVO.Path);

            if (www == null)
            {
                www = (FileRequestVO.FileID == ExternalFileID.AssetBundles) ?
                       WWW.LoadFromCacheOrDownload(externalUrl, fileVersion) : new WWW(externalUrl);

                AssetBundleManager.AddWWW(FileRequestVO.Path, www);
            }

            yield return www;

            var downloadDuration = (int)downloadTimer.ElapsedMilliseconds;

            downloadTimer.Stop();

            // Removed right after completion, whether or not it failed, so requests waiting on a
            // lower priority can proceed.
            FileDataModel.RemoveFileFromPriorityQueue(FileRequestVO);

            if (string.IsNullOrEmpty(www.error))
            {
                // only handle caching, when no error occurred
                if (FileRequestVO.IsCachingEnabled)
                {
                    if (FileRequestVO.FileID != ExternalFileID.AssetBundles)
                    {
                        // Non-bundle files have their bytes written by the model. Bundles only get
                        // their local version updated, since the bundle bytes sit in Unity's own
                        // cache.
                        FileDataModel.CacheFile(FileRequestVO.FileName, www.bytes);
                    }
                    else
                    {
                        FileDataModel.UpdateLocalVersions(FileRequestVO.FileName);
                    }
                }
            }
            else
            {
                GGLog.LogWarning("Failed to load external file '" + externalUrl + "' | www.error: "+ www.error, LogMessageType.FileLoading);
            }

            var responseVO = new FileResponseVO(www, FileRequestVO.FileID == ExternalFileID.AssetBundles, downloadDuration);

            // Invoked on failure as well, so callers have to check the response's error
            // themselves.
            ResponseCallback(responseVO);

            // A response with 0 bytes downloaded, or a URL beginning with "file:", is counted as
            // loaded from cache. When 0 bytes were downloaded, the reported size falls back to the
            // file size.
            bool loadedFromCache = responseVO.BytesDownloaded == 0 || responseVO.URL.ToLower().StartsWith(LocalFileProtocolPrefix);
            int size = responseVO.BytesDownloaded > 0 ? responseVO.BytesDownloaded : responseVO.FileSize;
            var downloadStats = new DownloadStatsVO(responseVO.URL, responseVO.DownloadDuration, size, loadedFromCache);

            FileDataModel.AddDownloadStats(downloadStats);

            GGLog.Log(downloadStats.ToString(), LogMessageType.FileLoading);

            downloadTimer.Reset();
        }

        private IEnumerator LoadInternalFile()
        {
            // The cached copy is looked up by the request's Path, which PreparePath has already
            // set.
            string filePath = FileDataModel.GetLocalFilePath(FileRequestVO.Path);

            if (File.Exists(filePath))
            {
                GGLog.Log("Loading Local File - Filename: " + FileRequestVO.FileName + " | Path: '" + FileRequestVO.Path + "'"
                    , LogMessageType.FileLoading);

                string localPath = "file://" + ConvertPathToURL(filePath);
                WWW www = AssetBundleManager.GetWWWRequest(localPath);

                if (www == null)
                {
                    www = new WWW(localPath);
                    AssetBundleManager.AddWWW(localPath, www);
                }

                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    var responseVO = new FileResponseVO(www);
        
                    ResponseCallback(responseVO);
                }
                else
                {
                    GGLog.LogWarning("failed to load cached file '" + localPath + "', trying to load from server...", LogMessageType.FileLoading);
                    
                    // A cached copy that exists but cannot be read triggers a fresh download of
                    // the same request.
                    RoutineRunner.StartCoroutine(LoadExternalFile());
                }
            }
            else
            {
                RoutineRunner.StartCoroutine(LoadExternalFile());
            }
        }

        private void PreparePath()
        {
            // Only a Services request with an empty file name keeps its own Path, expanded from a
            // pattern. Every other request has its Path replaced by the URL the model maps to its
            // file name.
            if (FileRequestVO.FileID == ExternalFileID.Services &&
                FileRequestVO.FileName == string.Empty)
            {
                FileRequestVO.Path = EnvironmentPathModel.ConvertPatternToPath(FileRequestVO.Path);
            }
            else
            {
                FileRequestVO.Path = FileDataModel.GetURL(FileRequestVO.FileName);
            }
        }

        private static string ConvertPathToURL(string path)
        {
            return path.Replace('\\', '/');
        }
    }
}
