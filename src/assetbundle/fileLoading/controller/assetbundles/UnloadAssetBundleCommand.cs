/*
 * A Strange IoC command that passes its injected bundle name and destroy-assets flag to
 * AssetBundleModel.UnloadAssetBundle with false as the third argument. It finishes synchronously
 * because it never calls Retain.
 */
using com.elroria.assetbundle.fileLoading.model.assetBundles;
using strange.extensions.command.impl;

namespace com.elroria.assetbundle.fileLoading.controller.assetbundles
{
    /// <summary>
    /// Unload an asset bundle.
    /// </summary>
    public class UnloadAssetBundleCommand : Command
    {
        [Inject]
        public string AssetBundleName { private get; set; }

        [Inject]
        public bool DestroyLoadedAssets { private get; set; }

        [Inject]
        public AssetBundleModel AssetBundleModel { get; set; }

        public override void Execute()
        {
            this.AssetBundleModel.UnloadAssetBundle(AssetBundleName, DestroyLoadedAssets, false);
        }
    }
}
