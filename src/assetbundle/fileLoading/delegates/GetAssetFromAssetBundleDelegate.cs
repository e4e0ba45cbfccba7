/*
 * Asks for an asset by name, handing over a callback that receives it as T.
 */
namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void GetAssetFromAssetBundleDelegate<T>(string assetName, RetrieveAssetFromAssetBundleDelegate<T> assetCanBeRetrievedCallback);
}
