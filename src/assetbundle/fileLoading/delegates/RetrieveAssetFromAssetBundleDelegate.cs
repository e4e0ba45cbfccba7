/*
 * Callback that receives a retrieved asset of type T.
 */
namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void RetrieveAssetFromAssetBundleDelegate<T>(T asset);
}
