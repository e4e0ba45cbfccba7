/*
 * Immutable record of one download's URL, duration in milliseconds, size in bytes and whether it
 * came from cache, with a multi-line text form for logging.
 */
using System.Text;

namespace com.elroria.assetbundle.fileLoading.vo {
    public struct DownloadStatsVO {
        public readonly string URL;
        public readonly int DownloadDurationInMilliseconds;
        public readonly int FileSizeInBytes;
        public readonly bool LoadedFromCache;


        public DownloadStatsVO(string url, int downloadDurationInMilliseconds, int fileSizeInBytes, bool loadedFromCache) {
            URL = url;
            DownloadDurationInMilliseconds = downloadDurationInMilliseconds;
            FileSizeInBytes = fileSizeInBytes;
            LoadedFromCache = loadedFromCache;
        }


        /// <summary>
        /// Gives a header line, a URL line and a stats line; for example, not cached, 120 ms and
        /// 2048 bytes end with "Loaded From Cache: False | Download Time: 120 ms | File Size: 2048
        /// bytes".
        /// </summary>
        public override string ToString() {
            string retVal = string.Empty;

            StringBuilder sb = new StringBuilder();
            sb.Append("Download Statistics: \n");
            sb.Append("URL: ");
            sb.Append(URL);
            sb.Append("\n");
            sb.Append("Loaded From Cache: ");
            sb.Append(LoadedFromCache);
            sb.Append(" | Download Time: ");
            sb.Append(DownloadDurationInMilliseconds);
            sb.Append(" ms");
            sb.Append(" | File Size: ");
            sb.Append(FileSizeInBytes);
            sb.Append(" bytes");

            retVal = sb.ToString();

            return retVal;
        }
    }
}
