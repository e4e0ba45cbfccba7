/*
 * Callback that receives a Sprite taken from an asset bundle.
 */
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void RetrieveSpriteFromAssetBundleDelegate(Sprite sprite);
}
