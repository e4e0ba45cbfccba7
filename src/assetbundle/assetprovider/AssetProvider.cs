using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.assetbundle.fileLoading.model.assetBundles;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.ggLog;
using System;
using UnityEngine;
using LogType = UnityEngine.LogType;
using strange.extensions.context.impl;
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.assetbundle.assetprovider
{

    /// <summary>
    /// Asset Provider
    /// </summary>
    public class AssetProvider
    {
        /// <summary>
        /// Currently active asset bundle Model
        /// </summary>
        public AssetBundleModel BundleModel { get; private set; }

        /// <summary>
        /// Current Configuration
        /// </summary>
        private AssetVariationConfiguration config;

        /// <summary>
        /// Has component been initialized
        /// </summary>
        public bool IsInitialized { get; private set; } = false;

        /// <summary>
        /// Singleton for AssetProvider
        /// </summary>
        public static AssetProvider Instance { get; private set; }

        /// <summary>
        /// Initializes the asset provider instance
        /// </summary>
        /// <param name="configuration">Initial Configuration</param>
        /// <param name="assetBundleModel">Model which holds assetBundles</param>
        public void Initialize(AssetVariationConfiguration configuration, AssetBundleModel assetBundleModel)
        {
            // Each call replaces the static Instance, so the last provider to be initialized
            // serves all static users.
            BundleModel = assetBundleModel;
            config = configuration;
            IsInitialized = true;

            Instance = this;
        }

        /// <summary>
        /// Loads silently an asset bundle (and possible dependencies) to later request assets from it.
        /// </summary>
        /// <param name="bundle">Bundle name without automatic extension. For example: "bundle" becomes "bundle.bundle".</param>
        /// <param name="callback">Callback after bundle was loaded.</param>
        public void LoadAssetBundle(string bundle, Action<FileResponseVO> callback = null)
        {
            BundleModel.LoadAssetBundle(bundle, callback);
        }

        /// <summary>
        /// Unloads an already loaded AssetBundle and optionally all it's dependencies and optionally destroys the asset loaded
        /// from this bundle.
        /// 
        /// Please see note above. Not destroying the asset could lead to double instances of the same asset in case you disable
        /// it's usage but do not destroy it.
        /// </summary>
        /// <param name="bundleName">The bundle name to unload</param>
        /// <param name="destroyLoadedAssets">If all assets loaded from this bundle should also be destroyed (this means physical 
        /// unloading of the contents)</param>
        /// <param name="unloadDependecies">Optionally also unload all dependencies of the unloaded bundle. Default is false</param>
        public void UnloadAssetBundle(string bundleName, bool destroyLoadedAssets, bool unloadDependecies = false)
        {
            BundleModel.UnloadAssetBundle(bundleName, destroyLoadedAssets, unloadDependecies);
        }

        /// <summary>
        /// Retrieves an asset from the corresponding assetbundle. Please note that you MUST load the assetbundle containing
        /// this asset BEFORE requesting an asset.
        /// </summary>
        /// <typeparam name="T">The Type of asset</typeparam>
        /// <param name="assetId">The name of the bundle plus and optional hashtag index (GameObject#0). eg: comon.TestPrefab#0</param>
        /// <param name="callback">Callback containing the resource.</param>
        public void GetAsset<T>(string assetId, RetrieveAssetFromAssetBundleDelegate<T> callback) where T : UnityEngine.Object
        {
            // This only logs and goes on. Without initialization, BundleModel is null and loading
            // fails further down.
            if (!IsInitialized)
            {
                GGLog.Log(LogType.Warning, "[AssetProvider] Asset Provider was not initialized!", LogMessageType.Assets);
            }

            // An empty id still gets a null callback, so waiting callers such as AssetLoadingQueue
            // are not left hanging.
            if (string.IsNullOrEmpty(assetId))
            {
                GGLog.LogError("Asset id cannot be empty", LogMessageType.Assets);
                callback(null);
                return;
            }

            LoadVariation(assetId, callback);
        }

        /// <summary>
        /// Attempts to load a variation of the current asset (the normal variation and the season variation are considered)
        /// </summary>
        /// <typeparam name="T">The Type of asset</typeparam>
        /// <param name="assetId">The name of the bundle plus and optional hashtag index (GameObject#0). eg: comon.TestPrefab#0</param>
        /// <param name="callback">Callback containing the resource.</param>
        private void LoadVariation<T>(string assetId, RetrieveAssetFromAssetBundleDelegate<T> callback) where T : UnityEngine.Object
        {
            // Each Attempt method overwrites this out value, so it only holds a usable id just
            // before a successful call.
            var variationAssetId = assetId;

            if (config != null)
            {

                if (config.ConfigsContainEntry(assetId))
                {
                    var definition = config.GetVariationDefinition(assetId);

                    // While a season event is live, the list of season exclusive variations takes precedence over the normal variations list
                    if (config.SeasonEventActive && definition.Priority == VariationPriorityType.Mixed)
                    {
                        // Mixed ids combine the variation with the season, for example "hero" with
                        // variation "red" in season "xmas" becomes "hero_red_season_xmas".
                        if (AttemptMixedVariation(definition, out variationAssetId))
                        {
                            BundleModel.GetAssetFromAssetBundle(variationAssetId, callback);
                            return;
                        }
                    }

                    // For Prioritary definitions this first check is skipped, so the season
                    // variation wins over the normal one. For Normal and Mixed definitions the
                    // normal variation is tried before the season variation.
                    if (AttemptNormalVariation(definition, out variationAssetId) && definition.Priority != VariationPriorityType.Prioritary)
                    {
                        BundleModel.GetAssetFromAssetBundle(variationAssetId, callback);
                        return;
                    }

                    // The season id is tried here only while the event is live. If SeasonEventId
                    // is empty, the id ends in "_season_".
                    if (config.SeasonEventActive && AttemptEventVariation(assetId, out variationAssetId))
                    {
                        BundleModel.GetAssetFromAssetBundle(variationAssetId, callback);
                        return;
                    }


                    // This retry matters only for Prioritary definitions whose season variation
                    // was missing.
                    if (AttemptNormalVariation(definition, out variationAssetId))
                    {
                        BundleModel.GetAssetFromAssetBundle(variationAssetId, callback);
                        return;
                    }
                }
                else
                {
                    // If there is an actively live season event, check event variation
                    if (config.SeasonEventActive && AttemptEventVariation(assetId, out variationAssetId))
                    {
                        BundleModel.GetAssetFromAssetBundle(variationAssetId, callback);
                        return;
                    }
                }
            }

            // Reached when there is no config, or when none of the variations exists in the loaded
            // bundles.
            LoadDefault(assetId, callback);
        }

        /// <summary>
        /// Loads the default variation of the asset
        /// </summary>
        /// <typeparam name="T">The Type of asset</typeparam>
        /// <param name="assetId">The name of the bundle plus and optional hashtag index (GameObject#0). eg: comon.TestPrefab#0</param>
        /// <param name="callback">Callback containing the resource.</param>
        private void LoadDefault<T>(string assetId, RetrieveAssetFromAssetBundleDelegate<T> callback) where T : UnityEngine.Object
        {
            // If there are configurations set up but none of the variations are available, load the default bundle
            BundleModel.GetAssetFromAssetBundle(assetId, callback);
        }

        /// <summary>
        /// Tries to load the mixed-priority variation of the asset: normal variation and season variation are considered
        /// </summary>
        /// <param name="definition">The asset definition</param>
        /// <param name="id">The variation id</param>
        /// <returns>True if the variation is present in the bundle</returns>
        private bool AttemptMixedVariation(AssetVariationDefinition definition, out string id)
        {
            // The result is valid only if that id is present in the bundles that are currently
            // loaded.
            id = GetAssetVariationId(definition, VariationType.Mixed);

            return BundleModel.IsAssetPresentInBundles(id);
        }

        /// <summary>
        /// Tries to load the normal variation
        /// </summary>
        /// <param name="definition">The asset definition</param>
        /// <param name="id">The variation id</param>
        /// <returns>True if the variation is present in the bundle</returns>
        private bool AttemptNormalVariation(AssetVariationDefinition definition, out string id)
        {
            id = GetAssetVariationId(definition, VariationType.Normal);

            return BundleModel.IsAssetPresentInBundles(id);
        }

        /// <summary>
        /// Tries to load the season event variation for this asset
        /// </summary>
        /// <param name="assetId">The asset id</param>
        /// <param name="id">The variation id</param>
        /// <returns>True if the variation is present in the bundle</returns>
        private bool AttemptEventVariation(string assetId, out string id)
        {
            id = GetEventVariationId(assetId, config);

            return BundleModel.IsAssetPresentInBundles(id);
        }

        /// <summary>
        /// Helper function to get the variation based on type
        /// </summary>
        /// <param name="definition">Variation definition</param>
        /// <param name="variation">Variation type</param>
        /// <returns>Variation ID</returns>
        public string GetAssetVariationId(AssetVariationDefinition definition, VariationType variation)
        {
            return GetAssetVariationId(definition, variation, config);
        }

        /// <summary>
        /// Helper function to get the variation based on type
        /// </summary>
        /// <param name="definition">Variation definition</param>
        /// <param name="variation">Variation type</param>
        /// <param name="configuration">Configuration</param>
        /// <returns>Variation ID</returns>
        public static string GetAssetVariationId(AssetVariationDefinition definition, VariationType variation, AssetVariationConfiguration configuration)
        {
            // An empty Variation adds no suffix, so the Normal id equals the plain AssetId.
            var variationSuffix = string.Empty;

            if (!string.IsNullOrEmpty(definition.Variation))
            {
                variationSuffix = "_" + definition.Variation;
            }

            switch (variation)
            {
                case VariationType.Normal:
                    return definition.AssetId + variationSuffix;
                case VariationType.Event:
                    return GetEventVariationId(definition.AssetId, configuration);
                case VariationType.Mixed:
                    if (string.IsNullOrEmpty(configuration.SeasonEventId))
                    {
                        GGLog.Log(LogType.Warning, "[AssetProvider::GetAssetVariationId] current SeasonEventId is empty!", LogMessageType.Assets);
                    }
                    // Mixed ids put the variation suffix before the season part. An empty
                    // SeasonEventId only logs and still gives a trailing "_season_".
                    return definition.AssetId + variationSuffix + "_season_" + configuration.SeasonEventId;
            }

            // Reached only for enum values the switch does not handle.
            return definition.AssetId;
        }

        /// <summary>
        /// Helper function to get the variation for the event
        /// </summary>
        /// <param name="assetId">Asset Id</param>
        /// <param name="configuration">Configuration</param>
        /// <returns>Variation ID</returns>
        private static string GetEventVariationId(string assetId, AssetVariationConfiguration configuration)
        {
            if (string.IsNullOrEmpty(configuration.SeasonEventId))
            {
                GGLog.Log(LogType.Warning, "[AssetProvider::GetAssetVariationId] current SeasonEventId is empty!", LogMessageType.Assets);
            }

            return assetId + "_season_" + configuration.SeasonEventId;
        }

        /// <summary>
        /// Checks if a specific asset bundle is already loaded
        /// </summary>
        /// <param name="assetBundleName">The name of the asset bundle (with hash)</param>
        /// <returns>Is asset bundle available</returns>
        public bool IsAssetBundleLoaded(string assetBundleName)
        {
            return BundleModel.IsAssetBundleAvailable(assetBundleName);
        }

        /// <summary>
        /// Loads the square splatmap texture around a casted pvp defense or hub map from the appropriate asset bundle.
        /// </summary>
        /// <param name="mapId">The pvp defense map id or hub map id </param>
        /// <param name="isPvP">Whether the map is a pvp defense map</param>
        /// <param name="callback">Callback containing the resource.</param>
        public void GetSplatMapTexture(int mapId, bool isPvP, RetrieveAssetFromAssetBundleDelegate<Texture> callback)
        {
            string assetId = null;

            if (isPvP)
            {
                // PvP splat maps are named from the map id directly. Other maps go through the
                // saga map id lookup.
                assetId = $"actdefense{mapId}_terrain";
            }
            else
            {
                // The static data service is taken from the first StrangeIoC context. If any step
                // is missing, assetId stays null.
                if (Context.firstContext is MVCSContext mainContext)
                {
                    var instanceProvider = mainContext.injectionBinder;
                    if (instanceProvider != null)
                    {
                        var staticDataService = instanceProvider.GetInstance<IStaticDataService>();
                        if (staticDataService != null)
                        {
                            int sagaMapId = staticDataService.GetSagaMapIdFromMapId(mapId);
                            // Zero or a negative saga id counts as no map.
                            if (sagaMapId > 0)
                            {
                                assetId = $"actmap{sagaMapId}_terrain";
                            }
                        }
                    }
                }
            }

            // When no id is found, the callback gets null, so waiting callers are not left hanging.
            if (!string.IsNullOrEmpty(assetId))
            {
                GetAsset(assetId, callback);
            }
            else
            {
                GGLog.LogToSplunk(new externalLogging.vos.ExtLogVO("11000", "11002", $"Couldn't find splatmap for map {mapId}"));
                callback(null);
            }
        }
    }    
}
