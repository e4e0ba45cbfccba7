/*
 * Path pattern strings for one environment: the file server, config and asset root folders,
 * version file paths and the maintenance file.
 */
namespace com.elroria.environment.path.patterns
{
    public interface IPathPatterns
    {
        string FileServerPath { get; }
        string ConfigRootFolder { get; }
        string ServerAssetRootFolder { get; }
        string LocalAssetRootFolder { get; }
        string ConfigFilesVersionFilePath { get; }
        string AssetFilesVersionFilePath { get; }
        string MaintenanceFilePath { get; }
    }
}
