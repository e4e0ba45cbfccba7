/*
 * Callback that receives an AudioClip taken from an asset bundle.
 */
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.delegates
{
	public delegate void RetrieveAudioClipFromAssetBundleDelegate(AudioClip clip);
}
