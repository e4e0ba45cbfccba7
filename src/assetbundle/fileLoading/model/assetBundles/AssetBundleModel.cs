using System;
using System.Collections.Generic;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;
using com.elroria.assetbundle.fileLoading.enums;
using com.elroria.assetbundle.fileLoading.signal;
using com.elroria.assetbundle.fileLoading.vo;
using com.elroria.assetbundle.utils.helpers;
using com.elroria.ggLog;
using strange.extensions.injector;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace com.elroria.assetbundle.fileLoading.model.assetBundles {
    public class AssetBundleModel {

        private readonly Dictionary<string, AssetBundle> assetBundles;
        private readonly Dictionary<string, string> assetToAssetBundles;
        private readonly Dictionary<string, List<Action<FileResponseVO>>> assetBundleLoadCallbacks;
        private AssetBundleManifest platformManifest;


        public AssetBundleModel() {
            assetBundles = new Dictionary<string, AssetBundle>();
            assetToAssetBundles = new Dictionary<string, string>();
            assetBundleLoadCallbacks = new Dictionary<string, List<Action<FileResponseVO>>>();
        }

        [Inject]
        public FileRequestSignal FileRequestSignal { get; set; }

        public void InitializeAssetProvider(AssetVariationConfiguration configuration) {
            AssetProvider provider = new AssetProvider();
            provider.Initialize(configuration, this);
        }

        public void LoadAssetBundle(string bundle, Action<FileResponseVO> callback = null) {
            if (!string.IsNullOrEmpty(bundle)) {
                if (assetBundles.ContainsKey(bundle) == false) //check at the start cause this is the most common case to happen.
                {
                    //Validate the common first time path.
                    if (assetBundleLoadCallbacks.ContainsKey(bundle) == false) {
                        //We are not waiting for this asset bundle, this is the first time this bundle is getting loaded
                        assetBundleLoadCallbacks.Add(bundle, new List<Action<FileResponseVO>>());
                        if (callback != null) {
                            assetBundleLoadCallbacks[bundle].Add(callback);
                        }

#if (!UNITY_EDITOR)
                        FileResponseVO assetBundleResult = AssetBundleManager.GetLoadedAssetBundle(bundle);
                        if (assetBundleResult != null) {
                            AssetBundleFirstTimeLoaded(bundle, assetBundleResult);
                            return;
                        }
#endif
                        FileRequestVO requestVo = new FileRequestVO(bundle, true, FileDownloadPriority.High) {
                            FileID = ExternalFileID.AssetBundles,
                        };
                        FileRequestSignal.Dispatch(requestVo, (FileResponseVO responseVo) => AssetBundleFirstTimeLoaded(bundle, responseVo));
                    } else {
                        //You just need to cache the callback somewhere and return it on response
                        if (callback != null) {
                            assetBundleLoadCallbacks[bundle].Add(callback);
                        }
                    }

                    return;
                }

                //Normal path for most of the cases that the asset is already loaded and some request after that is coming...
                Debug.Log("found assetBundle: " + bundle);
                AssetBundle assetBundleToLoad = assetBundles[bundle];


                if (assetBundleToLoad != null) {
                    if (callback != null) {
                        FileResponseVO assetBundleResponse = new FileResponseVO() {
                            AssetBundle = assetBundleToLoad,
                            AssetBundleName = bundle,
                            IsFileAssetBundle = true
                        };
                        callback(assetBundleResponse);
                    }
                }
            }
        }

        public void UnloadAssetBundle(string bundleName, bool destroyLoadedAssets, bool unloadDependecies = false) {
            AssetBundle assetBundle;
            if (assetBundles.TryGetValue(bundleName, out assetBundle)) {
                assetBundles[bundleName].Unload(destroyLoadedAssets);
                assetBundles.Remove(bundleName);
                AssetBundleManager.RemoveAssetBundleReference(bundleName);
                //Dependencies
                if (unloadDependecies) {
                    var list = platformManifest.GetAllDependencies(bundleName);
                    foreach (string dependency in list) {
                        AssetBundle dependencyBundle;
                        if (assetBundles.TryGetValue(dependency, out dependencyBundle)) {
                            dependencyBundle.Unload(destroyLoadedAssets);
                            assetBundles.Remove(dependency);
                        }
                    }
                }
            }
        }

        private void AssetBundleFirstTimeLoaded(string bundle, FileResponseVO responseVO) {
            responseVO.AssetBundleName = bundle;
            AssetBundle assetBundle = responseVO.AssetBundle;
            if (assetBundle != null) {
                if (!assetBundles.ContainsKey(bundle)) {
                    assetBundles.Add(bundle, assetBundle);
                } else {
                    GGLog.LogWarning("AssetBundleFirstTimeLoaded is called for an asset bundle which seems to be already loaded: " + bundle, LogMessageType.FileLoading);
                }

                if (platformManifest != null) {
                    if (platformManifest.GetDirectDependencies(bundle).Length > 0) {
                        LoadAssetBundleDependencies(bundle, responseVO);
                    }

                    else {
                        DispatchResponseToAssetBundleLoad(bundle, responseVO);
                    }
                } else {
                    GGLog.LogWarning("No platform manifest to check asset bundle dependencies", LogMessageType.FileLoading);
                    DispatchResponseToAssetBundleLoad(bundle, responseVO);
                }
            } else if (assetBundles.ContainsKey(bundle)) {
                GGLog.LogWarning("There were unnecessary asset bundle requests of " + bundle, LogMessageType.FileLoading);
                responseVO.AssetBundle = assetBundles[bundle];
                if (platformManifest != null && platformManifest.GetDirectDependencies(bundle).Length > 0) {
                    LoadAssetBundleDependencies(bundle, responseVO);
                }

                else {
                    DispatchResponseToAssetBundleLoad(bundle, responseVO);
                }
            } else {
                DispatchResponseToAssetBundleLoad(bundle, responseVO);
            }
        }

        private void DispatchResponseToAssetBundleLoad(string bundleName, FileResponseVO responseVo) {
            if (assetBundleLoadCallbacks.ContainsKey(bundleName)) {
                for (int i = 0; i < assetBundleLoadCallbacks[bundleName].Count; i++) {
                    assetBundleLoadCallbacks[bundleName][i](responseVo);
                }

                assetBundleLoadCallbacks[bundleName].Clear();
                assetBundleLoadCallbacks.Remove(bundleName);
            }
        }

        private void LoadAssetBundleDependencies(string bundle, FileResponseVO originalResponse) {
            int dependeciesLoaded = 0;

            string[] dependencies = platformManifest.GetDirectDependencies(bundle);
            for (int i = 0; i < dependencies.Length; i++) {
                string currentDependency = dependencies[i];
                if (!IsAssetBundleAvailable(currentDependency)) {
                    //deps are not loaded
                    LoadAssetBundle(currentDependency, (FileResponseVO vo) => {
                        dependeciesLoaded++;

                        if (dependeciesLoaded == dependencies.Length) {
                            DispatchResponseToAssetBundleLoad(bundle, originalResponse);
                        }
                    });

                } else {
                    dependeciesLoaded++;

                    if (dependeciesLoaded == dependencies.Length) {
                        DispatchResponseToAssetBundleLoad(bundle, originalResponse);
                    }
                }
            }
        }

        public void AcquirePlatformManifest(Action callbackIfDone, string platformName) {
            platformManifest = AssetBundleManager.GetPlatformManifest();
            if (platformManifest != null) {
                callbackIfDone.Invoke();
                return;
            }

            LoadAssetBundle(platformName, (responseVO) => {
                if (responseVO != null && responseVO.AssetBundle != null) {
                    var m_manifest = responseVO.AssetBundle.LoadAllAssets<AssetBundleManifest>();
                    if (m_manifest.Length == 1) {
                        platformManifest = m_manifest[0];
                        AssetBundleManager.SetPlatformManifest(platformManifest);
                    }

                    responseVO.AssetBundle.Unload(false);
                }

                callbackIfDone.Invoke();
            });
        }

        public void Reset(bool removeLoadedAssets = false) {
            foreach (KeyValuePair<string, AssetBundle> bundle in assetBundles) {
                if (bundle.Value != null) {
                    bundle.Value.Unload(removeLoadedAssets);
                    AssetBundleManager.RemoveAssetBundleReference(bundle.Key);
                }
            }

            assetBundles.Clear();
            assetToAssetBundles.Clear();
            assetBundleLoadCallbacks.Clear();
        }

        private AssetBundle GetAssetBundle(string bundle) {
            AssetBundle assetBundle;

            if (!assetBundles.TryGetValue(bundle, out assetBundle)) { //O(1) when the bundle is there.
                LoadAssetBundle(bundle);
                return null;
            }

            return assetBundle;
        }

        public bool IsAssetBundleAvailable(string bundle) {
            return assetBundles.ContainsKey(bundle);
        }

        T GetObjectFromAssetBundle<T>(string assetName, string bundle) where T : class {
            T objectAsset = null;

            AssetBundle ab = GetAssetBundle(bundle);
            if (ab != null) {
                if (typeof(T) == typeof(string)) {
                    objectAsset = CastAssetFromAssetBundleToString(assetName, ab) as T;
                } else if (typeof(T) == typeof(byte[])) {
                    objectAsset = CastAssetFromAssetBundleToByteArray(assetName, ab) as T;
                } else {
                    objectAsset = ab.LoadAsset(assetName, typeof(T)) as T;
                }
            } else {
                GGLog.LogWarning("GetAssetBundle returns null for bundle: " + bundle, LogMessageType.Assets);
            }

            if (objectAsset == null) {
                GGLog.LogError("Requested unknown asset name: " + assetName + ". AssetBundle '" + bundle + "' does not contain it!Check the spelling of the asset name!\nAlso, maybe cached version of the bundle is broken. Check local/deviced cashing but also CDN cached files.", LogMessageType.Assets);
            }

            return objectAsset;
        }

        static string CastAssetFromAssetBundleToString(string assetName, AssetBundle ab) {
            UnityEngine.Object asset = ab.LoadAsset(assetName);

            if (asset != null) {
                return asset.ToString();
            }

            GGLog.LogWarning("Cast to string failed. Text is null in asset " + assetName, LogMessageType.Assets);
            return string.Empty;
        }

        static byte[] CastAssetFromAssetBundleToByteArray(string assetName, AssetBundle ab) {
            TextAsset byteAsset = ab.LoadAsset(assetName) as TextAsset;

            if (byteAsset != null) {
                return byteAsset.bytes;
            }

            GGLog.LogWarning("Cast to byte array failed. byteAsset (TextAsset) is null in asset " + assetName, LogMessageType.Assets);
            return null;
        }

        public void GetAssetFromAssetBundle<T>(string assetName, RetrieveAssetFromAssetBundleDelegate<T> callback) where T : UnityEngine.Object {
            if (assetToAssetBundles.ContainsKey(assetName)) {
                if (IsAssetBundleAvailable(assetToAssetBundles[assetName])) {
                    callback(GetObjectFromAssetBundle<T>(assetName, assetToAssetBundles[assetName]));
                } else {
                    LoadAssetBundle(assetToAssetBundles[assetName], (FileResponseVO) => {
                        callback(GetObjectFromAssetBundle<T>(assetName, assetToAssetBundles[assetName]));
                    });
                }
            } else {
                GGLog.LogError("Unknown Asset Requested: '" + assetName + "'. There is no AssetBundle containing that asset! Check the spelling of the asset name!", LogMessageType.Assets);
                callback(null);
            }
        }

        public bool IsAssetPresentInBundles(string assetName) {
            return assetToAssetBundles.ContainsKey(assetName);
        }

        public string GetAssetBundleNameContainingAsset(string assetName) {
            if (IsAssetPresentInBundles(assetName)) {
                return assetToAssetBundles[assetName];
            }

            GGLog.LogError("Failed to find asset bunlde which contains the asset: " + assetName + "!Check the spelling of the asset name!", LogMessageType.Assets);

            return string.Empty;
        }

        public bool SetAssetToAssetBundleDependency(string assetName, string bundleName) {
            if (assetToAssetBundles.ContainsKey(assetName) == false) {
                assetToAssetBundles.Add(assetName, bundleName);
                return true;
            }

            return false;
        }

        public void SetAssetBundle(string assetBundleName, AssetBundle assetBundle) {
            if (!assetBundles.ContainsKey(assetBundleName)) {
                assetBundles.Add(assetBundleName, assetBundle);
            }
        }
    }
}
