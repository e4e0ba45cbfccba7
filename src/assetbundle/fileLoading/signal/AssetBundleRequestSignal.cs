/*
 * Strange signal carrying an ExternalFileID together with an AssetBundle to its listeners.
 */
using com.elroria.assetbundle.fileLoading.enums;
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.signal {
    public class AssetBundleRequestSignal : Signal<ExternalFileID, AssetBundle> {

    }
}
