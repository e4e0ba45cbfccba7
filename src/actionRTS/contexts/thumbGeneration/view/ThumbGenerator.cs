using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.thumbGeneration.view
{
    /// <summary>
    /// Writes one thumbnail file per rendered map into OutputFolder (under the persistent data
    /// path). The picture itself comes from Capture, which returns the PNG bytes of what the scene
    /// camera shows; without a renderer (Capture not set) no file is written and the request is
    /// only recorded as skipped.
    /// </summary>
    public class ThumbGenerator : MonoBehaviour
    {
        [SerializeField]
        protected string OutputFolder = "Thumbs";

        private readonly List<string> createdFiles = new List<string>();
        private readonly List<string> skippedFiles = new List<string>();

        public Func<byte[]> Capture { get; set; }

        public IList<string> CreatedFiles
        {
            get { return createdFiles.AsReadOnly(); }
        }

        public IList<string> SkippedFiles
        {
            get { return skippedFiles.AsReadOnly(); }
        }

        public string GetOutputPath(string fileName)
        {
            string name = Path.GetFileName(fileName);
            if (!name.EndsWith(".png", StringComparison.OrdinalIgnoreCase))
            {
                name += ".png";
            }

            return Path.Combine(Application.persistentDataPath, OutputFolder, name);
        }

        public void CreateScreenshot(string fileName)
        {
            string path = GetOutputPath(fileName);
            byte[] picture = Capture != null ? Capture() : null;
            if (picture == null || picture.Length == 0)
            {
                skippedFiles.Add(path);
                Debug.LogWarning("No picture to write for thumbnail " + path);
                return;
            }

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, picture);
            createdFiles.Add(path);
        }
    }
}
