/*
 * Asks for a sprite by name, handing over the callback that receives it.
 */
namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void GetSpriteFromAssetBundleDelegate(string assetName, RetrieveSpriteFromAssetBundleDelegate spriteCanBeRetrievedCallback);
}
