/*
 * Initializes the asset provider in AssetBundleModel from the 'AssetVariationConfiguration' asset
 * if the loaded bundles contain it, or with null if they do not. The command is retained before
 * branching so that the command sequence waits. Each branch calls Release once; the found branch
 * calls it only from inside the asynchronous load callback.
 */
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.model.assetBundles;
using com.elroria.ggLog;
using strange.extensions.command.impl;

namespace com.elroria.assetbundle.fileLoading.controller.assetbundles
{
    public class InitAssetProviderCommand : Command
    {
        [Inject]
        public AssetBundleModel AssetBundleModel { private get; set; }

        public override void Execute()
        {
            // prevent automatically Release(), so that it is possible to wait for the asynchronically loaded asset 'AssetVariationConfiguration'.
            Retain();

            bool isVariationConfigAvailable = this.AssetBundleModel.IsAssetPresentInBundles("AssetVariationConfiguration");

            if (isVariationConfigAvailable)
            {
                // If this callback never fires, Release is never reached and the command stays
                // retained.
                this.AssetBundleModel.GetAssetFromAssetBundle<AssetVariationConfiguration>("AssetVariationConfiguration", delegate (AssetVariationConfiguration variationConfigs)
                {
                    GGLog.Log("InitAssetProviderCommand, Load 'AssetVariationConfiguration' AssetBundle.", LogMessageType.FileLoading);

                    this.AssetBundleModel.InitializeAssetProvider(variationConfigs);

                    // allow automatically Release() here.
                    Release();
                });
            }
            else
            {
                GGLog.LogWarning("InitAssetProviderCommand, 'AssetVariationConfiguration' is not available.", LogMessageType.FileLoading);

                // The provider is still initialized, here with null, so a missing configuration
                // does not leave the command waiting.
                this.AssetBundleModel.InitializeAssetProvider(null);

                // allow automatically Release() here.
                Release();
            }
        }
    }
}
