/*
 * Resets the injected asset bundle model, passing false to its Reset method.
 */
using com.elroria.assetbundle.fileLoading.model.assetBundles;
using strange.extensions.command.impl;

namespace com.elroria.assetbundle.fileLoading.controller.assetbundles
{
    public class FreeAssetBundleSystemCommand : Command
    {
        [Inject]
        public AssetBundleModel AssetBundleModel { private get; set; }

        public override void Execute()
        {
            AssetBundleModel.Reset(false);
        }
    }
}
