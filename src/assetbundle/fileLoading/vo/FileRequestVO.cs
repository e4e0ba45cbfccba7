using com.elroria.assetbundle.fileLoading.enums;

namespace com.elroria.assetbundle.fileLoading.vo {
    /// <summary>
    /// Describes one file to fetch; CompareTo orders requests by descending priority so sorting
    /// puts the most urgent first.
    /// </summary>
    public class FileRequestVO : System.IComparable<FileRequestVO> {
        /// <summary>
        /// A request by path pattern: FileRequestCommand expands the pattern instead of looking
        /// the file up by name.
        /// </summary>
        public FileRequestVO(string path, FileDownloadPriority priority) {
            Path = path;
            Priority = priority;
            FileName = string.Empty;
            FileID = ExternalFileID.Services;
        }

        public FileRequestVO(ExternalFileID fileId, bool cache, FileDownloadPriority priority)
            : this(fileId.ToString(), cache, priority) {
            FileID = fileId;
        }

        /// <summary>
        /// Path is left null here; callers set it themselves if needed.
        /// </summary>
        public FileRequestVO(string filename, bool cache, FileDownloadPriority priority) {
            IsCachingEnabled = cache;
            Priority = priority;
            FileName = filename;
        }

        public string Path { get; set; }
        public ExternalFileID FileID { get; set; }
        public string FileName { get; private set; }
        public bool IsCachingEnabled { get; private set; }
        public FileDownloadPriority Priority { get; private set; }

        public int CompareTo(FileRequestVO other) {
            // A null value means that this object is greater.
            if (other == null)
                return 1;
            // Negating the comparison makes List.Sort place higher priorities before lower ones.
            return -Priority.CompareTo(other.Priority); // Reverse. HighPriority comes first.
        }
    }
}
