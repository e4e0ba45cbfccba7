using System.Collections.Generic;
using com.elroria.assetbundle.assetprovider.vo;
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.assetbundle.assetprovider
{
    /// <summary>
    /// AssetLoadingQueue helps to gather multiple assets and only call the caller back after all assets are loaded. Using this
    /// instead of singles requests will let you work with all the assets loaded in the same step, which is faster and can help
    /// to avoid glitches when switching assets on screen.
    /// 
    /// For examples, please check all implementations of the AAssetScriptGroup class.
    /// </summary>
    /// <typeparam name="T">The  Type of asset to enqueue</typeparam>
    public class AssetLoadingQueue<T> where T : Object
    {
        /// <summary>
        /// Delegate for the  callback. Override the function below in your implementation to process the enqueued assets.
        /// </summary>
        /// <param name="queue">The queue with the loaded assets</param>
        public delegate void AllQueuedAssetsLoaded(AssetLoadingQueue<T> queue);
       
        /// <summary>
        /// The keys are asset ids. Duplicates are refused in Enqueue, so each id is requested at
        /// most once.
        /// </summary>
        private readonly Dictionary<string, AssetLoadingQueueItemVo<T>> assets;
        private AllQueuedAssetsLoaded allLoadedCallback;
        /// <summary>
        /// Once this is set, Enqueue and LoadAll refuse further work, so the set of assets stays
        /// fixed while loads are in flight.
        /// </summary>
        private bool loadingStarted;
        /// <summary>
        /// Number of loads that have returned, whether or not the asset was found.
        /// </summary>
        private int finishedCount;

        /// <summary>
        /// Default Constructor. You can enqueue assets in the constructor itself and use the overloaded Enqueue() Method for setting the callback.
        /// </summary>
        /// <param name="assetIDsToRequest">AssetIds in casse you want to enqeue them in the constructor.</param>
        public AssetLoadingQueue(params string[] assetIDsToRequest)
        {
            assets = new Dictionary<string, AssetLoadingQueueItemVo<T>>();
            loadingStarted = false;

            // With params, a call with no arguments passes an empty array, but an explicit null
            // can still reach here.
            if (assetIDsToRequest != null)
            {
                for (var i = 0; i < assetIDsToRequest.Length; i++)
                {
                    Enqueue(assetIDsToRequest[i]);
                }
            }
        }

        /// <summary>
        /// Enqueues one asset. Note that this must ALL be done before starting the loading process. Trying to enqueue assets
        /// after the loading process has started will cause an error.
        /// </summary>
        /// <param name="assetId">The asset to process.</param>
        /// <param name="callback">The callback which will be called after the asset has been loaded.</param>
        public void Enqueue(string assetId, RetrieveAssetFromAssetBundleDelegate<T> callback = null)
        {
            // An asset added after loading began would never be requested, so the all-loaded check
            // could never pass.
            if (loadingStarted)
            {
                GGLog.LogError(
                    "Trying to enqueue request for asset '" + assetId +
                    "' AFTER starting the loading process. This is not allowed. Please enqeue all requests before loading!",
                    LogMessageType.Assets);
                return;
            }

            // The second request is ignored, including its callback, so only the first callback
            // for an id ever runs.
            if (assets.ContainsKey(assetId))
            {
                GGLog.LogWarning(
                    "Trying to enqueue request for same asset multiple times in same queue: " + assetId,
                    LogMessageType.Assets);
                return;
            }

            assets.Add(assetId, new AssetLoadingQueueItemVo<T>(assetId, callback));
        }

        /// <summary>
        /// Loads all the enqueued assets. Assets will be loaded in a chain in the order they where enqueued. This means that the next
        /// asset will not be loaded before the prior asset has been  loaded.
        ///
        /// This function will call the callback function but all methods are still valid for using the queue.
        ///
        /// Future implementation could use another strategy, like non-chained but synhronised loading.
        /// </summary>
        /// <param name="callback">The callback to be called after all assets have been loaded. If the assets where enqueued
        /// with their own callback, the function will be called before the respective callbacks.</param>
        public void LoadAll(AllQueuedAssetsLoaded callback = null)
        {
            // A second LoadAll is ignored, and its callback is not stored.
            if (loadingStarted)
            {
                GGLog.LogWarning("Loading has already been started for this asset loading queue.",
                    LogMessageType.Assets);
                return;
            }

            loadingStarted = true;
            allLoadedCallback = callback;

            if (assets.Count == 0)
            {
                CheckIfAllAssetsAreLoaded();
            }

            // All requests are issued in this loop without waiting for earlier ones to finish.
            // Order of completion depends on the provider.
            foreach (var asset in assets.Values)
            {
                // Copies the loop item into a local for the closure.
                var queueItemVo = asset;
                AssetProvider.Instance.GetAsset<T>(queueItemVo.AssetId, loadedAsset =>
                {
                    // The asset is stored before the item callback runs, so the callback can
                    // already read it through the indexer.
                    queueItemVo.Asset = loadedAsset;
                    if (queueItemVo.Callback != null)
                    {
                        queueItemVo.Callback(loadedAsset);
                    }

                    // This runs after each load. The all-loaded callback runs after the item
                    // callback of the last asset to finish.
                    finishedCount++;
                    CheckIfAllAssetsAreLoaded();
                });
            }
        }

        /// <summary>
        /// Gets an asset from the queue with an indexer.
        /// </summary>
        /// <param name="assetId">The asset id</param>
        /// <returns>The asset.</returns>
        public T this[string assetId]
        {
            get
            {
                AssetLoadingQueueItemVo<T> loadedAsset;
                if (assets.TryGetValue(assetId, out loadedAsset))
                {
                    // A missing asset (not loaded yet or failed) is logged, but null is still
                    // returned. Callers must handle null.
                    if (loadedAsset.Asset == null)
                    {
                        GGLog.LogError(
                            "Asset '" + assetId +
                            "' is enqueued but null! It is either not loaded yet or there was a problem loading it (check previous errors)",
                            LogMessageType.Assets);
                    }

                    return loadedAsset.Asset;
                }
                GGLog.LogError("Asset '" + assetId + "' is not enqueued!", LogMessageType.Assets);
                return null;
            }
        }

        /// <summary>
        /// Passes once every load has returned, even if some returned null. An empty queue is
        /// checked directly from LoadAll.
        /// </summary>
        private void CheckIfAllAssetsAreLoaded()
        {
            var allLoaded = finishedCount == assets.Count;

            // Fires once, when the number of returned loads reaches the number of queued assets.
            if (allLoaded && allLoadedCallback != null)
            {
                allLoadedCallback(this);
            }
        }

        /// <summary>
        /// Allows to use the "+=" sytax for enqueuing assets. eg.: queue += "assetId";
        /// </summary>
        /// <param name="queue">The queue to modify</param>
        /// <param name="assetId">The asset Id to enqueue.</param> 
        /// <returns>Returns the queue with the updated entry.</returns>       
        public static AssetLoadingQueue<T> operator +(AssetLoadingQueue<T> queue, string assetId)
        {
            // The queue is changed in place and the same instance is returned. "queue += id" does
            // not create a copy.
            queue.Enqueue(assetId);
            return queue;
        }
    }
}
