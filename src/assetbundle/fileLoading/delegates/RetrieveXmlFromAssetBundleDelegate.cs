/*
 * Callback that receives XML text taken from an asset bundle.
 */
namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void RetrieveXmlFromAssetBundleDelegate(string xml);
}
