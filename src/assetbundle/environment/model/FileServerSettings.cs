using System;
using System.IO;

namespace com.elroria.assetbundle.environment.model
{
    /// <summary>
    /// Where the file server is: the root that the version files and asset bundles are loaded
    /// from (the path patterns' FileServerPath). It is read once from the environment variable
    /// GAME_FILE_SERVER, which may be an http URL on this machine (http://127.0.0.1:8000), a
    /// file:// URL or a folder path. Without it, the folder data/fileserver of the checkout is
    /// used, found by going up from the program's folder (then from the working folder).
    /// </summary>
    public static class FileServerSettings
    {
        public const string VariableName = "GAME_FILE_SERVER";

        /// <summary>
        /// The default server folder, relative to the checkout.
        /// </summary>
        public const string DefaultFolder = "data/fileserver";

        private static string root;

        /// <summary>
        /// The server root as a URL ending in '/', so relative file paths resolve below it.
        /// </summary>
        public static string Root
        {
            get
            {
                if (root == null)
                {
                    string configured = System.Environment.GetEnvironmentVariable(VariableName);
                    root = ToRootUrl(string.IsNullOrEmpty(configured) ? FindDefaultFolder() : configured);
                }
                return root;
            }
            set { root = string.IsNullOrEmpty(value) ? null : ToRootUrl(value); }
        }

        /// <summary>
        /// Turns a URL or folder path into a URL with a trailing '/'; folders become file:// URLs.
        /// </summary>
        public static string ToRootUrl(string location)
        {
            string url = location.Trim();
            if (!url.Contains("://"))
            {
                url = new Uri(Path.GetFullPath(url)).AbsoluteUri;
            }
            return url.EndsWith("/") ? url : url + "/";
        }

        private static string FindDefaultFolder()
        {
            foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                {
                    string candidate = Path.Combine(dir.FullName, DefaultFolder);
                    if (Directory.Exists(candidate))
                    {
                        return candidate;
                    }
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), DefaultFolder);
        }
    }
}
