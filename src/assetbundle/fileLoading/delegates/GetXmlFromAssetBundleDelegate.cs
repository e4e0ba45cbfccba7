/*
 * Asks for XML text by name, handing over the callback that receives it.
 */
namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void GetXmlFromAssetBundleDelegate(string assetName, RetrieveXmlFromAssetBundleDelegate xmlCanBeRetrievedCallback);
}
