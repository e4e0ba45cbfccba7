/*
 * Asks for a texture by name, handing over the callback that receives it.
 */
namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void GetTexture2DFromAssetBundleDelegate(string assetName, RetrieveTexture2DFromAssetBundleDelegate texture2DCanBeRetrievedCallback);
}
