/*
 * Wraps the outcome of a WWW download: the URL and error are always copied, then either the asset
 * bundle or, only without an error, the text, bytes, texture and sizes. The parameterless
 * constructor lets AssetBundleModel build responses for bundles it already holds.
 */
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.vo {
    public class FileResponseVO {
        public FileResponseVO(WWW www, bool loadAssetBundle = false, int downloadDuration = 0) {
            URL = www.url;
            Error = www.error;
            DownloadDuration = downloadDuration;
            IsFileAssetBundle = loadAssetBundle;
            // In bundle mode the bundle is taken even when Error is set, and text, bytes and
            // texture stay null.
            if (loadAssetBundle) {
                AssetBundle = www.assetBundle;
            } else {
                if (string.IsNullOrEmpty(Error)) {
                    Text = www.text;
                    Bytes = www.bytes;
                    Texture = www.texture;

                    // FileSize stays 0 when no bytes came back.
                    if (Bytes != null) {
                        FileSize = Bytes.Length;
                    }

                    BytesDownloaded = www.bytesDownloaded;
                }
            }
        }

        public FileResponseVO() {
        }

        public string Text { get; private set; }
        public byte[] Bytes { get; private set; }
        public Texture2D Texture { get; private set; }
        public AudioClip AudioClip { get; private set; }
        public AssetBundle AssetBundle { get; set; }
        public string URL { get; private set; }
        public string Error { get; private set; }
        public int DownloadDuration { get; private set; }
        public int BytesDownloaded { get; private set; }
        public int FileSize { get; private set; }
        public string AssetBundleName { get; set; }
        public bool IsFileAssetBundle { get; set; }

        /// <summary>
        /// True only when Error contains the text for a bundle whose files are already loaded; a
        /// null or empty error gives false.
        /// </summary>
        public bool IsAssetBundleAlreadyLoaded {
            get {
                if (!string.IsNullOrEmpty(Error)) {
                    return Error.Contains(" another AssetBundle with the same files is already loaded.");
                }

                return false;
            }
        }
    }
}
