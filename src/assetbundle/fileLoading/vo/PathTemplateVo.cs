/*
 * Serializable key plus three path strings; it is a different type from the PathTemplateVo class.
 */
using System;

namespace com.elroria.assetbundle.fileLoading.vo {
    [Serializable]
    public struct PathTemplateVO {
        public string Key { get; set; }
        public string Path { get; set; }
        public string LocalPath { get; set; }
        public string HockeyAppPath { get; set; }
    }
}
