/*
 * Asks for a prefab by name, handing over the callback that receives it.
 */
namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void GetPrefabFromAssetBundleDelegate(string assetName, RetrievePrefabFromAssetBundleDelegate prefabCanBeRetrievedCallback);
}
