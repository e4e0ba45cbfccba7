namespace com.elroria.assetbundle.fileLoading.enums
{
	/// <summary>
	/// Ids of external files; Unknown is 0, so a default value means the file is not set.
	/// </summary>
	public enum ExternalFileID
	{
		Unknown = 0,
		AssetBundles = 1
	}
}
