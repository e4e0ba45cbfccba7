/*
 * Strange signal that passes a string and a bool to its listeners.
 */
using strange.extensions.signal.impl;
using UnityEngine;

namespace com.elroria.assetbundle.fileLoading.signal {
    public class AssetBundleUnloadSignal : Signal<string, bool> {

    }
}
