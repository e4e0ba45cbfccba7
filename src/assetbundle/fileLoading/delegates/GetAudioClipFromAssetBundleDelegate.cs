/*
 * Asks for an audio clip by name, handing over the callback that receives it.
 */
namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void GetAudioClipFromAssetBundleDelegate(string assetName, RetrieveAudioClipFromAssetBundleDelegate audioClipCanBeRetrievedCallback);
}
