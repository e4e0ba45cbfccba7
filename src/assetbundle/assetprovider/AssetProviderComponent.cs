using com.elroria.assetbundle.fileLoading.delegates;
using System;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.assetbundle.assetprovider
{
    /// <summary>
    /// Base class for components that wish to request a specific asset from the AssetProvider.
    /// </summary>
    public abstract class AAssetProviderComponent<T> : MonoBehaviour, IAssetProvidable<T> where T : UnityEngine.Object
    {
        [SerializeField] protected string assetId;
        [SerializeField] protected string resourcesPath;
        [SerializeField] protected bool requestLoadOnStart;

        protected T loadedAsset;
        /// <summary>
        /// The delegate is created in Awake, so requests made before Awake pass null.
        /// </summary>
        private RetrieveAssetFromAssetBundleDelegate<T> loadedDelegate;

        public bool IsSetup { get; private set; }

        [SerializeField] protected bool destroyAfterLoad = true;
        public bool DestroyAfterLoad
        {
            get {
                return destroyAfterLoad;
            }
            set {
                destroyAfterLoad = value;
            }
        }

        protected virtual void Awake()
        {
            loadedDelegate = OnAssetLoaded;
        }

        protected virtual void Start()
        {
            if (requestLoadOnStart)
            {
                RequestAsset();
            }
        }

        /// <summary>
        /// Request the loaded asset from the AssetProvider.
        /// </summary>
        public virtual void RequestAsset()
        {
            // This only logs. The request is still sent with the current assetId.
            if (!IsSetup && !requestLoadOnStart && string.IsNullOrEmpty(assetId))
            {
                GGLog.Log(UnityEngine.LogType.Error, "[AssetProviderComponent::RequestAsset] This component was not set up! Call Setup before doing the request!", LogMessageType.Assets);
            }

            if (AssetProvider.Instance != null)
            {
                AssetProvider.Instance.GetAsset(assetId, loadedDelegate);
            }
            else
            {
                GGLog.Log(UnityEngine.LogType.Error, "[AssetProviderComponent::RequestAsset] Asset Provider is not instanced!", LogMessageType.Assets);
            }
        }

        /// <summary>
        /// Method that actually processes the assets, according to the implementation from the subclass
        /// </summary>
        /// <param name="asset">The loaded asset</param>
        public void OnAssetLoaded(T asset)
        {
            // Order is fixed: the base pre-hook stores the asset, subclass processing runs, then
            // the post-hook may destroy the component.
            PreProcessLoadedAsset(asset);
            ProcessLoadedAsset(asset);
            PostProcessLoadedAsset(asset);
        }

        /// <summary>
        /// Processes the loaded asset
        /// </summary>
        /// <param name="asset">Asset</param>
        protected abstract void ProcessLoadedAsset(T asset);

        /// <summary>
        /// Hook before the asset is processed
        /// </summary>
        /// <param name="asset">Asset</param>
        protected virtual void PreProcessLoadedAsset(T asset)
        {
            loadedAsset = asset;
        }

        /// <summary>
        /// Hook after the asset is processed
        /// </summary>
        /// <param name="asset">Asset</param>
        protected virtual void PostProcessLoadedAsset(T asset)
        {
            if (destroyAfterLoad)
            {
                // Destroys only this component, not its GameObject. Unity removes it at the end of
                // the frame.
                Destroy(this);
            }
        }

        /// <summary>
        /// Configures this component to load a specified asset
        /// </summary>
        /// <param name="assetId">The asset id that should be loaded</param>
        /// <param name="resourcesPath">Optionally the resource path for when loading a local asset. eg: "number_images". autoLoadLocalAssetIfNoBundle needs to be true</param>
        /// <param name="requestImmediately">Request the load straight away? Otherwise you must call RequestAsset() yourself.</param>
        public void Setup(string assetId, string resourcesPath = "", bool requestImmediately = true)
        {
            // resourcesPath is stored here but is not read anywhere in this class.
            this.assetId = assetId;
            this.resourcesPath = resourcesPath;
            IsSetup = true;

            if (requestImmediately)
            {
                RequestAsset();
            }
        }
    }

    /// <summary>
    /// Base component for providing an asset. Contains either the setup assetToReplace method or the assetId method.
    /// After the and asset has been provided this component will "suicide" (destroy itself) preventing dead components
    /// laying arround in your project.
    /// 
    /// Inherit from this class if you wish to provide an asset which doesn't need to be modified/processed before
    /// being forwarded from the AssetProvider to the root component though the AssetProviderBroker.
    /// </summary>
    public class AssetProviderComponent<T> : AAssetProviderComponent<T> where T : UnityEngine.Object
    {
        public T AssetToReplace { get; set; }

        /// <summary>
        /// Configures this component to directly and processes the prefab assigned in the editor. Default method.
        /// </summary>
        /// <param name="assetToReplace">The asset which already exists, but which will then be replaced by the AssetProvider's asset</param>
        /// <param name="assetId">The asset id of the asset to be replaced</param>
        /// <param name="resourcesPath">Optionally the resource path for when loading a local asset. eg: "number_images". autoLoadLocalAssetIfNoBundle needs to be true</param>
        /// <param name="processImmediately">Process the load straight away? Otherwise you must call RequestAsset() yourself.</param>
        public void Setup(T assetToReplace, string assetId, string resourcesPath = "", bool processImmediately = true)
        {
            // This must be set before Setup, because Setup may request and process the asset
            // immediately.
            AssetToReplace = assetToReplace;

            Setup(assetId, resourcesPath, processImmediately);
        }

        protected override void ProcessLoadedAsset(T asset)
        {
            // The loaded asset replaces the one given to Setup.
            AssetToReplace = asset;
        }
    }
}
