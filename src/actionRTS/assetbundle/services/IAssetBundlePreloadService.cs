using System;
using com.elroria.actionRTS.assetbundle.enums;
using UnityEngine;

namespace com.elroria.actionRTS.assetbundle.services
{
    /// <summary>
    /// Interface for the asset bundle preload system. Use this to load or unload asset bundles.
    /// </summary>
    public interface IAssetBundlePreloadService
    {
        /// <summary>
        /// Checks if the given bundle name is already loaded.
        /// </summary>
        /// <param name="bundleName">Bundle name.</param>
        /// <returns>True if the bundle is loaded, so it can still be used. False otherwise.</returns>
        bool IsAssetBundleLoaded(string bundleName);

        /// <summary>
        /// Loads the asset bundles for the current scene. 
        /// </summary>
        /// <param name="onAssetBundleLoadCompleted">Action will be called after the asset bundles are loaded.</param>
        void LoadAssetBundlesForScene(Action onAssetBundleLoadCompleted);

        /// <summary>
        /// Unloads the asset bundles for the current scene. 
        /// </summary>
        void UnloadAssetBundlesForScene();

        /// <summary>
        /// Unloads all asset bundles.
        /// </summary>
        void UnloadAllAssetBundles();
    }
}
