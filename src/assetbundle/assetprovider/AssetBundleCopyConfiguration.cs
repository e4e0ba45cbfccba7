using System;
using System.Collections.Generic;
using System.Linq;
using com.elroria.assetbundle.fileLoading.enums;
using UnityEngine;

namespace com.elroria.assetbundle.assetprovider
{
    /// <summary>
    /// Copy configuration structure. Holds if an asset Bundle needs to be copied during the Build #58729
    /// </summary>
    [Serializable]
    public class CopyConfig
    {
        /// <summary>
        /// Assetbundle Name
        /// </summary>
        [SerializeField] public string AssetBundleName;

        /// <summary>
        /// Copy Config for specific assetBundle
        /// </summary>
        [SerializeField] public bool IsCopyBundle;
    }

    /// <summary>
    /// Holds a list of asset bundles and if they need to be copied on build #58729.
    /// </summary>
    public class AssetBundleCopyConfiguration : ScriptableObject
    {
        /// <summary>
        /// Android and iOS keep separate lists so one bundle can be copied on one platform and
        /// skipped on the other.
        /// </summary>
        [SerializeField] private List<CopyConfig> _androidAssetBundleCopyConfig = new List<CopyConfig>();
        [SerializeField] private List<CopyConfig> _iOSAssetBundleCopyConfig = new List<CopyConfig>();

        /// <summary>
        /// List of all AssetBundles which need to be copied on Android (excluding streamingAssets folder)
        /// </summary>
        public List<CopyConfig> AssetBundleCopyConfigAndroid => _androidAssetBundleCopyConfig;

        /// <summary>
        /// List of all AssetBundles which need to be copied on iOS (excluding streamingAssets folder)
        /// iOS will ignore very large AssetBundles which are included in Android builds.
        /// </summary>
        public List<CopyConfig> AssetBundleCopyConfigiOS => _iOSAssetBundleCopyConfig;
        
        /// <summary>
        /// Set's the default copy config Called on Configuration Init
        /// </summary>
        /// <param name="currentAssetBundles">Array of asset Bundle names</param>
        public void Init(string[] currentAssetBundles)
        {
            // Every known bundle starts as copied on Android and not copied on iOS. Init only
            // appends, so calling it twice leaves duplicate names and Find returns the first one.
            for (var i = 0; i < currentAssetBundles.Length; i++)
            {
                _androidAssetBundleCopyConfig.Add(new CopyConfig
                    {AssetBundleName = currentAssetBundles[i], IsCopyBundle = true});
                _iOSAssetBundleCopyConfig.Add(new CopyConfig
                    {AssetBundleName = currentAssetBundles[i], IsCopyBundle = false});
            }

            // The platform manifest bundle, named after the platform, is added last. It follows
            // the same per-platform default as the other bundles.
            _androidAssetBundleCopyConfig.Add(new CopyConfig {AssetBundleName = "android", IsCopyBundle = true});
            _iOSAssetBundleCopyConfig.Add(new CopyConfig {AssetBundleName = "ios", IsCopyBundle = false});

        }

        /// <summary>
        /// Update the current assetBundle configuration on startup
        /// </summary>
        /// <param name="assetBundles">Current Array of assetBundleNames</param>
        public void UpdateAssetBundles(string[] assetBundles)
        {
            // A null or empty manifest leaves both lists untouched. This keeps the configuration
            // from being wiped when there are no bundle names.
            if (assetBundles == null || assetBundles.Length == 0)
                return;

            // ToList gives each call its own copy of the names.
            UpdateAssetBundlesCopyConfig(_iOSAssetBundleCopyConfig, assetBundles.ToList(), true);
            UpdateAssetBundlesCopyConfig(_androidAssetBundleCopyConfig, assetBundles.ToList(), false);
        }

        /// <summary>
        /// Returns if in the currently active configuration, an assetbundle should be copied
        /// </summary>
        /// <param name="bundleName">Name of assetbundle</param>
        /// <param name="platform">The current platform we copy the asset bundles</param>
        public bool CanCopyAssetBundle(string bundleName, TargetPlatform platform)
        {
            // A bundle with no entry in the list is never copied.
            var result = false;
            CopyConfig findResult = null;
            
            // Every platform other than iOS reads the Android list.
            if (platform == TargetPlatform.iOS)
                findResult = _iOSAssetBundleCopyConfig.Find(b => b.AssetBundleName == bundleName);
            else
                findResult = _androidAssetBundleCopyConfig.Find(b => b.AssetBundleName == bundleName);

            if (findResult != null)
            {
                result = findResult.IsCopyBundle;
            }
            return result;
        }

        /// <summary>
        /// Helper to update one copy config for android and iOS
        /// </summary>
        /// <param name="copyConfigList">Current List which extists in the SO</param>
        /// <param name="currentAssetBundles">Current list which was build by the buildscript (read from asset bundle manifest)</param>
        /// <param name="isiOS">bool which platform it is</param>
        private void UpdateAssetBundlesCopyConfig(List<CopyConfig> copyConfigList, List<string> currentAssetBundles,
            bool isiOS)
        {
            // The list is rebuilt in manifest order. Entries for bundles no longer in the manifest
            // are dropped, and existing entries keep their IsCopyBundle setting.
            var updatedCopyConfigList = new List<CopyConfig>();
            foreach (var bundleName in currentAssetBundles)
            {
                var match = copyConfigList.Find(b => b.AssetBundleName == bundleName);
                if (match == null)
                {
                    // A new bundle gets the platform default: copied on Android, not copied on
                    // iOS.
                    match = new CopyConfig {AssetBundleName = bundleName, IsCopyBundle = isiOS ? false : true};
                }

                updatedCopyConfigList.Add(match);
            }

            // The platform manifest entry is always recreated with its default, so any manual
            // change to it is lost on update.
            updatedCopyConfigList.Add(new CopyConfig{ AssetBundleName = isiOS ? "ios" : "android", IsCopyBundle = !isiOS});
            
            // The list is cleared and refilled in place rather than replaced, so the serialized
            // field keeps the same list object.
            copyConfigList.Clear();
            copyConfigList.AddRange(updatedCopyConfigList);
        }
    }
}
