/*
 * Callback that receives a Texture2D taken from an asset bundle.
 */
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void RetrieveTexture2DFromAssetBundleDelegate(Texture2D sprite);
}
