using com.elroria.assetbundle.fileLoading.delegates;
using UnityEngine;

namespace com.elroria.assetbundle.assetprovider.vo
{
    /// <summary>
    /// A very simple Value Object with the necessary data for our asset loading queue items.
    /// </summary>
    /// <typeparam name="T">The Type of asset the Value Object wraps.</typeparam>
    public class AssetLoadingQueueItemVo<T> where T : UnityEngine.Object
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        /// <param name="asseteId">AssetId</param>
        /// <param name="callback">Callback on after asset is loaded</param>
        public AssetLoadingQueueItemVo(string asseteId, RetrieveAssetFromAssetBundleDelegate<T> callback)
        {
            // The id and callback are fixed after construction. Asset is set when loading
            // finishes.
            AssetId = asseteId;
            Callback = callback;
        }

        /// <summary>
        /// ID of the asset
        /// </summary>
        public string AssetId { get; private set; }

        /// <summary>
        /// Callback which will return the asset, after it's loaded
        /// </summary>
        public RetrieveAssetFromAssetBundleDelegate<T> Callback { get; private set; }

        /// <summary>
        /// Caches the entry.
        /// </summary>
        public T Asset { get; set; }
    }
}
