/*
 * Every public overload loads a prefab through Load and hands the result to Create, which makes
 * the copy, places it and reports back. The ForCurrentSetting overloads go through
 * LoadForCurrentSetting first, which chains two loads: the setting-specific name, then the plain
 * name if that gave nothing. The name reported to the callback is the one whose load was used.
 */
using System;
using com.elroria.actionRTS.assetbundle.services.impl;
using com.elroria.assetbundle.assetprovider;
using UnityEngine;

namespace com.elroria.actionRTS.utils.helpers
{
    /// <summary>
    /// Creates scene objects from prefabs held in the asset bundles. Loading is asynchronous: the
    /// callback gets the asset name and the new instance, or null when the prefab is missing.
    /// The "ForCurrentSetting" variants first look for the prefab of the current map setting
    /// ("Desert_" + name) and fall back to the plain name.
    /// </summary>
    public static class PrefabHelper
    {
        public static void Instantiate(string prefabName, Action<string, GameObject> callback)
        {
            Load(prefabName, prefab => Create(prefabName, prefab, null, null, callback));
        }

        public static void Instantiate(string prefabName, Vector3 position, Quaternion rotation, Action<string, GameObject> callback)
        {
            Load(prefabName, prefab => Create(prefabName, prefab, position, rotation, callback));
        }

        public static void InstantiateForCurrentSetting(string prefabName, Action<string, GameObject> callback)
        {
            // Create gets the name LoadForCurrentSetting actually loaded, so callers can tell
            // whether the setting-specific prefab or the plain one was used.
            LoadForCurrentSetting(prefabName, (name, prefab) => Create(name, prefab, null, null, callback));
        }

        public static void InstantiateForCurrentSetting(string prefabName, Vector3 position, Action<string, GameObject> callback)
        {
            // A null rotation keeps the rotation copied from the prefab by Instantiate.
            LoadForCurrentSetting(prefabName, (name, prefab) => Create(name, prefab, position, null, callback));
        }

        public static void InstantiateForCurrentSetting(string prefabName, Vector3 position, Quaternion rotation, Action<string, GameObject> callback)
        {
            LoadForCurrentSetting(prefabName, (name, prefab) => Create(name, prefab, position, rotation, callback));
        }

        private static void LoadForCurrentSetting(string prefabName, Action<string, GameObject> onLoaded)
        {
            string settingName = AssetSettingService.Instance.GetAssetNameForCurrentSetting(prefabName);
            // The plain name is tried only after this load reports back with null, so a fallback
            // costs a second asynchronous round trip.
            Load(settingName, prefab =>
            {
                if (prefab != null)
                {
                    onLoaded(settingName, prefab);
                }
                else
                {
                    // The plain result goes through even when null, so the callback gets null only
                    // when both names fail.
                    Load(prefabName, plain => onLoaded(prefabName, plain));
                }
            });
        }

        private static void Load(string prefabName, Action<GameObject> onLoaded)
        {
            AssetProvider provider = AssetProvider.Instance;
            // A missing provider or an empty name reports null at once, so the callback can run
            // before Instantiate returns.
            if (provider == null || string.IsNullOrEmpty(prefabName))
            {
                onLoaded(null);
                return;
            }

            provider.GetAsset<GameObject>(prefabName, prefab => onLoaded(prefab));
        }

        private static void Create(string prefabName, GameObject prefab, Vector3? position, Quaternion? rotation, Action<string, GameObject> callback)
        {
            GameObject instance = null;
            if (prefab != null)
            {
                instance = UnityEngine.Object.Instantiate(prefab);
                // Unity appends "(Clone)" to a copy's name; this keeps the prefab's name.
                instance.name = prefab.name;
                if (position.HasValue)
                {
                    instance.transform.position = position.Value;
                }

                if (rotation.HasValue)
                {
                    instance.transform.rotation = rotation.Value;
                }
            }

            // The callback also runs when nothing was made, with a null instance.
            if (callback != null)
            {
                callback(prefabName, instance);
            }
        }
    }
}
