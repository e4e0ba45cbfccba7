namespace com.elroria.assetbundle.fileLoading.enums
{
	/// <summary>
	/// Ids of external files; Unknown is 0, so a default value means the file is not set.
	/// Services marks a request given by a path pattern (such as a version file) instead of a file
	/// name from the version table.
	/// </summary>
	public enum ExternalFileID
	{
		Unknown = 0,
		AssetBundles = 1,
		Services = 2
	}
}
