/*
 * Maps external file IDs to path and version pairs; both ID lookups return an empty string when
 * the ID is absent.
 */
using System;
using System.Collections.Generic;

namespace com.elroria.assetbundle.fileLoading.vo.assetVersionJson {
    public class AssetVersionJsonVO {
        public AssetVersionJsonVO() {
            Files = new Dictionary<string, VersionedFileVO>();
        }

        public Dictionary<string, VersionedFileVO> Files { get; set; }


        /// <summary>
        /// TryGetValue does a single lookup; a null ID throws from the dictionary.
        /// </summary>
        public string GetVersionByExternalFileID(string externalFileId) {
            VersionedFileVO tmp;
            return Files.TryGetValue(externalFileId, out tmp) ? tmp.Version : string.Empty;
        }

        public string GetPathByExternalFileID(string externalFileId) {
            VersionedFileVO tmp;
            return Files.TryGetValue(externalFileId, out tmp) ? tmp.Path : string.Empty;
        }

        /// <summary>
        /// Linear scan comparing each path with ordinal string equality; an empty dictionary gives
        /// false.
        /// </summary>
        public bool ContainsFileWithPath(string path) {
            foreach (VersionedFileVO file in Files.Values) {
                if (path == file.Path) {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// Plain path and version pair, filled only through its two-argument constructor or the
    /// setters.
    /// </summary>
    [Serializable]
    public class VersionedFileVO {
        public VersionedFileVO(string path, string version) {
            Path = path;
            Version = version;
        }

        public string Path { get; set; }

        public string Version { get; set; }
    }
}
