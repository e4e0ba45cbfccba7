/*
 * Callback that receives a prefab GameObject taken from an asset bundle.
 */
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void RetrievePrefabFromAssetBundleDelegate(GameObject prefab);
}
