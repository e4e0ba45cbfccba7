/*
 * Holds the file-loading state. This is the external versions parsed from the asset version JSON,
 * the locally cached versions stored in a per-environment JSON file, and a priority queue of
 * pending download requests. ParseExternalVersionFiles must run before ParseLocalVersionFile,
 * because the latter prunes the cache by comparing it with the external versions. GetURL turns a
 * file name into a file-server URL. GetLocalFilePath turns it into a path under the app's
 * persistent data folder. CacheFile writes downloaded bytes to that path and records their
 * version. Each change to the local record is written back to disk at once through
 * SaveLocalVersions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using com.elroria.assetbundle.fileLoading.enums;
using com.elroria.assetbundle.fileLoading.factories;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.assetbundle.fileLoading.vo.assetVersionJson;
using com.elroria.assetbundle.utils.json;
using com.elroria.environment.environments;
using com.elroria.environment.path.data;
using com.elroria.environment.path.model;
using com.elroria.ggLog;
using strange.extensions.injector.api;
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.model
{
    public class FileDataModel : IFileDataModel
    {
        public const string VersionFileSuffix = "Versions.json";

        /// <summary>
        /// Null until ParseExternalVersionFiles runs. GetExternalVersion throws while it is null.
        /// </summary>
        private AssetVersionJsonVO externalVersions;
        /// <summary>
        /// Null until ParseLocalVersionFile runs. After that it is never null, even when the local
        /// file was empty or could not be parsed.
        /// </summary>
        private VersionJsonVO locallyCachedVersions;

        private readonly PriorityQueue priorityQueue = new PriorityQueue();

        [Inject]
        public IEnvironment Environment { get; set; }

        [Inject]
        public IEnvironmentData EnvironmentData { get; set; }

        [Inject]
        public IInjectionBinder InjectionBinder { get; set; }

        [Inject]
        public IEnvironmentPathModel EnvironmentPathModel { get; set; }

        public FileDownloadPriority HighestQueuedPriority
        {
            get { return priorityQueue.HighestQueuedPriority; }
        }

        /// <summary>
        /// GetRelativePath returns an empty string while this is false. No code in this class sets
        /// it.
        /// </summary>
        public bool IsInitialized { get; set; }

        public bool IgnoreRequests { get; set; }

        public bool UseOnlyLocalFiles { get; set; }

        /// <summary>
        /// For example, an environment named 'Dev' gives 'DevVersions.json', which GetLocalFilePath
        /// resolves under the persistent data folder.
        /// </summary>
        public string LocalVersionFileName
        {
            get { return Environment.Name + VersionFileSuffix; }
        }

        public AssetVersionJsonVO ExternalVersions
        {
            get { return externalVersions; }
        }

        /// <summary>
        /// The list is created lazily, so DownloadStats stays null until the first stats are added.
        /// </summary>
        public void AddDownloadStats(DownloadStatsVO stats)
        {
            if (DownloadStats == null)
            {
                DownloadStats = new List<DownloadStatsVO>();
            }

            DownloadStats.Add(stats);
        }

        public List<DownloadStatsVO> DownloadStats { get; set; }

        public void ParseExternalVersionFiles(string configVersionJson, string assetVersionJson)
        {
            ExternalAssetVersionFactory externalAssetVersionFactory = new ExternalAssetVersionFactory(InjectionBinder);
            externalVersions = externalAssetVersionFactory.ParseExternalVersionFiles(configVersionJson, assetVersionJson);
        }

        /// <summary>
        /// Any exception during parsing or pruning is only logged. A null or empty text skips
        /// parsing, and the model starts from an empty record.
        /// </summary>
        public void ParseLocalVersionFile(string text)
        {
            try
            {
                if (!string.IsNullOrEmpty(text))
                {
                    locallyCachedVersions = JsonTools.BuildAssetsVersionJsonVo(text);
                    // Pruning runs only after a local file was read. It reads externalVersions and
                    // calls Int32.Parse on each version, so a failure in either is caught just
                    // below.
                    RemoveUnusedCacheFiles();
                }
            }
            catch (Exception e)
            {
                GGLog.LogWarning("Failed to parse local version file - all files will be downloaded again. Exception:  " + e + string.Empty, LogMessageType.FileLoading);
            }

            if (locallyCachedVersions == null)
            {
                locallyCachedVersions = new VersionJsonVO();
            }
        }

        /// <summary>
        /// Returns the external path for a file name and keeps the name's extension. For example,
        /// for 'Config.xml' the entry 'Config' is looked up; if its path is 'a/b/Config', the
        /// result is 'a/b/Config.xml'. A name without an extension returns the stored path
        /// unchanged. An unknown name or an uninitialized model gives an empty string.
        /// </summary>
        private string GetRelativePath(string fileName)
        {
            if (!IsInitialized)
            {
                GGLog.LogWarning((typeof(FileDataModel).Name + " not initialized, can't load '" + fileName + "'!"),
                    LogMessageType.FileLoading);
                return string.Empty;
            }

            VersionedFileVO versionedFile;
            var shortFileName = Path.GetFileNameWithoutExtension(fileName) ?? fileName;

            if (externalVersions.Files.TryGetValue(shortFileName, out versionedFile))
            {
                shortFileName = fileName.Replace(shortFileName, string.Empty);
                return (shortFileName != fileName) ? (versionedFile.Path + shortFileName) : versionedFile.Path;
            }
            GGLog.LogWarning("No path defined for file '" + fileName + "' couldn't load!", LogMessageType.FileLoading);
            return string.Empty;
        }

        /// <summary>
        /// With UseOnlyLocalFiles the host is empty and only the relative path is returned.
        /// Otherwise the environment's file server pattern is resolved and used as the host.
        /// </summary>
        public string GetURL(string assetName)
        {
            string host;

            if (UseOnlyLocalFiles)
            {
                host = string.Empty;
            }
            else
            {
                host = EnvironmentPathModel.ConvertPatternToPath(EnvironmentPathModel.Environment.PathPatterns.FileServerPath);
            }



            var relativePath = EnvironmentPathModel.ConvertPatternToPath(GetRelativePath(assetName));
            string processedAssetName;

            if (!string.IsNullOrEmpty(host))
            {
                // Standard relative-URI rules apply here. If the host has no trailing slash, its
                // last segment is replaced. An absolute relative path replaces the host entirely.
                var uriHost = new Uri(host);
                var uriCompleteAsset = new Uri(uriHost, relativePath);
                // Both branches change backslashes to forward slashes.
                processedAssetName = uriCompleteAsset.ToString().Replace("\\", "/");
            }
            else
            {
                processedAssetName = relativePath.Replace("\\", "/");
            }

            return processedAssetName;
        }

        /// <summary>
        /// Falls back to the ApplicationData folder when Unity reports no persistent data path. The
        /// relative path is first trimmed so that it starts at a known root folder.
        /// </summary>
        public string GetLocalFilePath(string relativeFilePath)
        {
            string externalRoot = UnityEngine.Application.persistentDataPath;

            if (string.IsNullOrEmpty(externalRoot))
            {
                externalRoot = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            }

            return Path.Combine(externalRoot, GetLocalRelativeFilePath(relativeFilePath));
        }

        /// <summary>
        /// Rewrites the whole version record each time it is called; callers call it after every
        /// change.
        /// </summary>
        private void SaveLocalVersions()
        {
            string filePath = GetLocalFilePath(LocalVersionFileName);
            string json = JsonTools.WriteJson(locallyCachedVersions);
            File.WriteAllText(filePath, json);
        }

        /// <summary>
        /// Walks the cached record and handles two cases. An entry whose path is no longer in the
        /// external versions has its local file deleted. An entry still referenced, but with
        /// neither a local file nor a copy in Unity's cache, is dropped. An unreferenced entry
        /// whose file is already gone, or whose delete fails, stays in the record. Removals are
        /// collected and applied after the loop, because the dictionary cannot change while it is
        /// being enumerated.
        /// </summary>
        private void RemoveUnusedCacheFiles()
        {
            var removedEntries = new List<string>();

            foreach (var versionEntry in locallyCachedVersions.ExternalFile)
            {
                // Throws on a non-numeric version, and ParseLocalVersionFile catches and logs
                // that.
                var externalVersionOfEntry = Int32.Parse(versionEntry.Value.Version);
                var relativePath = versionEntry.Value.Path;
                var localFilePath = GetLocalFilePath(relativePath);

                if (!externalVersions.ContainsFileWithPath(relativePath))
                {
                    // remove cache files that are no longer referenced

                    if (File.Exists(localFilePath))
                    {
                        try
                        {
                            File.Delete(localFilePath);
                            removedEntries.Add(versionEntry.Key);
                        }
                        catch (Exception exception)
                        {
                            GGLog.LogWarning("Failed to remove old cache file '" + localFilePath + "': " + exception.Message, LogMessageType.FileLoading);
                        }
                    }
                }
                else if (!File.Exists(localFilePath) && !IsAssetBundleCached(versionEntry.Key, versionEntry.Value.Path, externalVersionOfEntry))
                {
                    // remove obsolete entries for cache files that do not exist (any more)
                    removedEntries.Add(versionEntry.Key);
                }
            }

            // The record is saved only when at least one entry was removed.
            if (removedEntries.Count > 0)
            {
                foreach (var entry in removedEntries)
                {
                    locallyCachedVersions.ExternalFile.Remove(entry);
                }

                SaveLocalVersions();
            }

            var folder = UnityEngine.Application.persistentDataPath;

            if (string.IsNullOrEmpty(folder))
            {
                folder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            }

            DeleteEmptyFolders(folder);
        }

        /// <summary>
        /// Recurses post-order, so each folder's children are handled before the folder itself and
        /// nested empty folders are removed bottom-up. The target folder itself is never deleted.
        /// </summary>
        private void DeleteEmptyFolders(string targetFolder)
        {
            var subDirs = Directory.GetDirectories(targetFolder);

            foreach (var currentDir in subDirs)
            {
                DeleteEmptyFolders(currentDir);
                if (Directory.GetFiles(currentDir).Length == 0 && Directory.GetDirectories(currentDir).Length == 0)
                {
                    Directory.Delete(currentDir, false);
                }
            }
        }

        /// <summary>
        /// Throws until the external versions are parsed, then looks the name up by external file
        /// ID.
        /// </summary>
        public string GetExternalVersion(string fileName)
        {
            if (externalVersions == null)
            {
                throw new Exception("Failed to get external version of '" + fileName + "' - file loading system has not been fully initialized yet!");
            }
            return externalVersions.GetVersionByExternalFileID(fileName);
        }

        public string GetLocalVersion(string fileName)
        {
            if (locallyCachedVersions == null)
            {
                throw new Exception("Failed to get cached version of '" + fileName + "' - file loading system has not been fully initialized yet!");
            }
            return locallyCachedVersions.GetVersionByExternalFileId(fileName);
        }

        /// <summary>
        /// Only a successful write updates the record. An existing entry gets the new version and
        /// path; otherwise a new entry is added. The record is then saved at once. The entry key is
        /// the file name exactly as passed.
        /// </summary>
        public void CacheFile(string fileName, byte[] data)
        {
            if (CacheData(fileName, data))
            {
                var relativePath = GetRelativePath(fileName);
                var version = GetExternalVersion(fileName);

                VersionedFileVO versionedFile;
                if (locallyCachedVersions.ExternalFile.TryGetValue(fileName, out versionedFile))
                {
                    versionedFile.Version = version;
                    versionedFile.Path = relativePath;
                }
                else
                {
                    locallyCachedVersions.ExternalFile.Add(fileName, new VersionedFileVO(relativePath, version));
                }
                SaveLocalVersions();
            }
        }

        /// <summary>
        /// Records a file as current without writing any data. An existing entry gets the new
        /// version but keeps its stored path.
        /// </summary>
        public void UpdateLocalVersions(string fileName)
        {
            var relativePath = GetRelativePath(fileName);
            var version = GetExternalVersion(fileName);

            if (!locallyCachedVersions.ExternalFile.ContainsKey(fileName))
            {
                locallyCachedVersions.ExternalFile.Add(fileName, new VersionedFileVO(relativePath, version));
            }

            locallyCachedVersions.ExternalFile[fileName].Version = version;
            SaveLocalVersions();
        }

        public void AddFileToPriorityQueue(FileRequestVO fileRequestVo)
        {
            priorityQueue.Add(fileRequestVo);
        }

        public void RemoveFileFromPriorityQueue(FileRequestVO fileRequestVo)
        {
            priorityQueue.Remove(fileRequestVo);
        }

        /// <summary>
        /// Writes the bytes to the local path derived from the file's external path. A failed
        /// directory creation is only logged; the write that follows then fails and the method
        /// returns false.
        /// </summary>
        private bool CacheData(string fileName, byte[] data)
        {
            var path = externalVersions.GetPathByExternalFileID(fileName);

            if (string.IsNullOrEmpty(path))
            {
                GGLog.LogWarning("Failed to cache local file, beacuse filename \" " + fileName + " \" does not exists in version files", LogMessageType.FileLoading);
                return false;
            }

            var filePath = GetLocalFilePath(path);

            var dirPath = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
            {
                try
                {
                    Directory.CreateDirectory(dirPath);
                }
                catch (Exception exception)
                {
                    GGLog.LogError("Failed to create directory for: " + dirPath + " - " + exception.Message + " - " + exception.StackTrace, LogMessageType.FileLoading);
                }
            }

            try
            {
                File.WriteAllBytes(filePath, data);
            }
            catch (Exception exception)
            {
                GGLog.LogWarning("Failed to cache local file: " + filePath + " - " + exception.Message, LogMessageType.FileLoading);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cuts off everything before the first occurrence of the asset root folder or the config
        /// root folder. Each search runs on the original path, so when both folders are found the
        /// config root wins. For example, with a root folder 'Root', 'cdn/v1/Root/a.bin' becomes
        /// 'Root/a.bin'. A path that starts with the root, or does not contain it, is returned
        /// unchanged.
        /// </summary>
        private string GetLocalRelativeFilePath(string externalFilePath)
        {
            string localPath = externalFilePath;

            // remove everything before the RootFolder if it exists 
            var rootFolderArray = new[] { Environment.PathPatterns.ServerAssetRootFolder, Environment.PathPatterns.ConfigRootFolder };
            foreach (var rootFolder in rootFolderArray)
            {
                var rootStartIndex = externalFilePath.IndexOf(rootFolder, StringComparison.Ordinal);
                if (rootStartIndex > 0)
                {
                    localPath = externalFilePath.Substring(rootStartIndex);
                }
            }
            return localPath;
        }

        public bool IsAssetBundleCached(string assetBundleName, string assetBundlePath, int assetBundleVersion)
        {
            bool isCached = false;

            // Unfortunately the Caching class does not support querying whether a file is stored in the local file cache, 
            // therefore the following code tries to ascertain - by querying the url of where the files need to be located when
            // retrieving it from a web server or directly - if a file seems to be available in the local file cache.
            if (!string.IsNullOrEmpty(assetBundleName))
            {
                if (!string.IsNullOrEmpty(assetBundlePath))
                {
                    isCached = Caching.IsVersionCached(assetBundlePath, assetBundleVersion);
                }
                if (!isCached)
                {
                    var assetBundleLocalStorageFolderPath = Path.Combine(UnityEngine.Application.streamingAssetsPath, EnvironmentData.Platform);
                    var assetBundleLocalStorageFilePath = "file://" + Path.Combine(assetBundleLocalStorageFolderPath, assetBundleName);
                    isCached = Caching.IsVersionCached(assetBundleLocalStorageFilePath, assetBundleVersion);
                }
            }

            return isCached;
        }
    }
}
