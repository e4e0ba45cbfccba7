/*
 * Caches one prefab per support tool id, filled by asset-provider callbacks that Init starts, and
 * returns a component of a cached prefab on request.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons;
using com.elroria.actionRTS.contexts.main.controller.signals.vo;
using com.elroria.assetbundle.assetprovider;
using com.elroria.assetbundle.fileLoading.delegates;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.gameplay.view.managers
{
    public class SupportToolsManager : MonoSingleton<SupportToolsManager>
    {
        private readonly Dictionary<int, GameObject> cachedPrefabs = new Dictionary<int, GameObject>();

        public void Init(SupportToolsInfoVO vo)
        {
            for (int i = 0; i < vo.SupportTools.Count; i++)
            {
                var supportToolModel = vo.SupportTools[i];
                CachePrefab(supportToolModel.Id, supportToolModel.AssetName);
            }
        }

        private void CachePrefab(int supportToolId, string assetName)
        {
            AssetProvider.Instance.GetAsset<GameObject>(assetName, new RetrieveAssetFromAssetBundleDelegate<GameObject>(delegate (GameObject go)
            {
                // Assigning through the indexer means a repeated id keeps whichever load finishes
                // last instead of throwing.
                cachedPrefabs[supportToolId] = go;
            }));
        }
        
        public T GetPrefab<T>(int supportToolId) where T : Component
        {
            // Returns null until that tool's load callback has run, or when the id was never
            // listed.
            if (cachedPrefabs.TryGetValue(supportToolId, out GameObject prefab)) return prefab.GetComponent<T>();
            return null;
        }
    }
}
