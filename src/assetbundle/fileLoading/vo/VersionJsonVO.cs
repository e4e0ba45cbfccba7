/*
 * Serializable version manifest mapping external file IDs to a path and version, plus named path
 * templates; both dictionaries are sorted by key and start empty.
 */
using System;
using System.Collections.Generic;
using com.elroria.assetbundle.fileLoading.vo.assetVersionJson;

namespace com.elroria.assetbundle.fileLoading.vo {
    [Serializable]
    public class VersionJsonVO {
        public VersionJsonVO() {
            PathTemplate = new SortedDictionary<string, PathTemplateVo>();
            ExternalFile = new SortedDictionary<string, VersionedFileVO>();
        }

        public SortedDictionary<string, VersionedFileVO> ExternalFile { get; set; }
        public SortedDictionary<string, PathTemplateVo> PathTemplate { get; set; }

        /// <summary>
        /// An absent ID returns the empty string, the same as an entry whose version is empty.
        /// </summary>
        public string GetVersionByExternalFileId(string externalFileId) {
            if (ExternalFile.ContainsKey(externalFileId)) {
                return ExternalFile[externalFileId].Version;
            }

            return string.Empty;
        }
    }

    /// <summary>
    /// Unlike the PathTemplateVO struct, this has no Key; the dictionary key names it.
    /// </summary>
    [Serializable]
    public class PathTemplateVo {
        public PathTemplateVo() {
        }

        public string Path { get; set; }

        public string LocalPath { get; set; }

        public string HockeyAppPath { get; set; }
    }
}
