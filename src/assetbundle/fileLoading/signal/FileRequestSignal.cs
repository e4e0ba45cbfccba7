/*
 * Signal carrying a FileRequestVO and the delegate called with its response; AssetBundleModel
 * dispatches it to fetch bundles.
 */
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.assetbundle.fileLoading.vo;
using strange.extensions.signal.impl;

namespace com.elroria.assetbundle.fileLoading.signal {
    public class FileRequestSignal : Signal<FileRequestVO, FileResponseDelegate> {

    }
}
