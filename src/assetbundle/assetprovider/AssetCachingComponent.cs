using System;
using UnityEngine;
using System.Collections.Generic;
using com.elroria.ggLog;

namespace com.elroria.assetbundle.assetprovider
{
    /// <summary>
    /// Helper component which requests assets on start of the component if set (requestOnStart)
    /// can be added to any gameobject and cached assets can be accessed via the provided @loadedAssets list.
    /// </summary>
    public class AssetCachingComponent<T> : MonoBehaviour where T : UnityEngine.Object
    {
        /// <summary>
        /// Loaded assets are kept only in memory. They are not serialized.
        /// </summary>
        [SerializeField] protected bool requestOnStart = false;
        [SerializeField] protected bool overwriteOnCollision = true;
        [SerializeField] protected List<string> idsToRequest;

        protected Dictionary<string, T> loadedAssets = new Dictionary<string, T>();
        
        /// <summary>
        /// Event after asset has been loaded (is called for each loaded asset, not if all assets have been loaded
        /// </summary>
        public Action<string, T> OnAssetLoaded;

        protected virtual void Awake()
        {
            Initialize();
        }

        protected void Start()
        {
            if (requestOnStart)
            {
                RequestAssets();
            }
        }

        /// <summary>
        /// Retrieves all assets loaded by this component.
        /// </summary>
        /// <param name="assetIds">A List with the ids of all assets to request.</param>
        public void RequestAssets(List<string> assetIds)
        {
            // Assumes the serialized list exists. Ids are added to anything still pending.
            idsToRequest.AddRange(assetIds);

            RequestAssets();
        }

        /// <summary>
        /// Retrieves all assets loaded by this component.
        /// </summary>
        public void RequestAssets()
        {
            // Walks backwards so removals do not shift entries not yet visited. Empty ids are
            // dropped without a request.
            for (var i = idsToRequest.Count - 1; i >= 0; i--)
            {
                if (!string.IsNullOrEmpty(idsToRequest[i])) {
                    RequestAsset(idsToRequest[i]);
                }
                
                // Remove deletes the first equal string. With duplicate ids, this can remove an
                // earlier copy, and each copy is still requested.
                idsToRequest.Remove(idsToRequest[i]);
            }
        }

        /// <summary>
        /// Initialize the component
        /// </summary>
        protected void Initialize()
        {
            loadedAssets = new Dictionary<string, T>();            
        }

        /// <summary>
        /// Requests an asset from the AssetProvider Instance 
        /// </summary>
        /// <param name="assetId">Asset Id</param>
        /// <returns>The asset sprite. Will only return if asset is already loaded, otherways will return null and call the AssetProvider. In this case, better use the <see cref="OnAssetLoaded"/> event</returns>
        public T RequestAsset(string assetId)
        {
            T cachedAsset;
            // A missing key leaves cachedAsset as default, so a cache miss and a cached null look
            // the same.
            loadedAssets.TryGetValue(assetId, out cachedAsset);
            if (cachedAsset != null)
                return cachedAsset;

            if (AssetProvider.Instance != null)
            {
                // A null load result is cached as well and raised through OnAssetLoaded.
                var assetProviderDelegate = new fileLoading.delegates.RetrieveAssetFromAssetBundleDelegate<T>(loadedAsset => {

                    CacheAsset(assetId, loadedAsset);

                });
                AssetProvider.Instance.GetAsset(assetId, assetProviderDelegate);
            }
            else
            {
                GGLog.Log(UnityEngine.LogType.Error, "[AssetProviderComponent::RequestAsset] Asset Provider is not instanced!", LogMessageType.Assets);
            }

            // Returns null even when the provider completes synchronously. The cached value is
            // only visible on later calls or through the event.
            return null;
        }

        /// <summary>
        /// Caches an asset and calls the <see cref="OnAssetLoaded"/> event. The asset is not provided to the AssetProvider!
        /// </summary>
        /// <param name="assetId">Asset Id</param>
        /// <param name="asset">Asset</param>
        protected virtual void CacheAsset(string assetId, T asset)
        {
            T assetToAdd = asset;

            T cachedAsset;
            loadedAssets.TryGetValue(assetId, out cachedAsset);
            // A cached null counts as absent, so the new asset replaces it.
            if (cachedAsset != null)
            {
                if (overwriteOnCollision) {
                    GGLog.Log(UnityEngine.LogType.Log, "[AssetCachingComponent] Asset " + assetId + " already exists in cache. Overwriting.", LogMessageType.Assets);
                    loadedAssets[assetId] = asset;
                }
                else
                {
                    GGLog.Log(UnityEngine.LogType.Log, "[AssetCachingComponent] Asset " + assetId + " already exists in cache. Sending previous existing asset.", LogMessageType.Assets);
                    // The old cached asset is kept and raised, and the newly loaded one is not
                    // stored.
                    assetToAdd = cachedAsset;
                }
            }
            else
            {
                loadedAssets[assetId] = asset;
            }

            if (OnAssetLoaded != null)
            {
                OnAssetLoaded(assetId, assetToAdd);
            }
        }
    }
}
