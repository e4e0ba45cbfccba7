using System;
using System.Globalization;
using System.IO;

namespace com.elroria.meminfo
{
    /// <summary>
    /// Memory figures of the device in kilobytes, as /proc/meminfo lists them.
    /// </summary>
    public struct MemInfoValues
    {
        public int memtotal;
        public int memfree;
        public int active;
        public int inactive;
        public int cached;
        public int swapfree;
    }

    /// <summary>
    /// Reads the device's memory and free storage. getMemInfo refreshes minf from /proc/meminfo
    /// (Android and Linux); where that file is missing it keeps the old values and returns false.
    /// </summary>
    public static class MemInfo
    {
        private const string MemInfoPath = "/proc/meminfo";

        public static MemInfoValues minf;

        public static bool getMemInfo()
        {
            string[] lines;
            try
            {
                if (!File.Exists(MemInfoPath))
                    return false;
                lines = File.ReadAllLines(MemInfoPath);
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }

            MemInfoValues values = new MemInfoValues();
            for (int i = 0; i < lines.Length; i++)
            {
                // "MemTotal:        8038232 kB"
                int colon = lines[i].IndexOf(':');
                if (colon <= 0)
                    continue;
                string key = lines[i].Substring(0, colon).Trim();
                string[] parts = lines[i].Substring(colon + 1).Trim().Split(' ');
                int kb;
                if (parts.Length == 0 || !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out kb))
                    continue;
                switch (key)
                {
                    case "MemTotal": values.memtotal = kb; break;
                    case "MemFree": values.memfree = kb; break;
                    case "Active": values.active = kb; break;
                    case "Inactive": values.inactive = kb; break;
                    case "Cached": values.cached = kb; break;
                    case "SwapFree": values.swapfree = kb; break;
                }
            }
            minf = values;
            return values.memtotal > 0;
        }

        /// <summary>
        /// Frees what the managed heap no longer uses.
        /// </summary>
        public static void gc_Collect()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Free bytes on the drive of the application's data, 0 when it cannot be read.
        /// </summary>
        public static long GetFreeDiskSpace()
        {
            try
            {
                string path = UnityEngine.Application.persistentDataPath;
                if (string.IsNullOrEmpty(path))
                    path = Directory.GetCurrentDirectory();
                return new DriveInfo(Path.GetFullPath(path)).AvailableFreeSpace;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
