/*
 * Resolves asset names for balancing item ids and caches each name found, so repeated lookups skip
 * the balancing model. An overload builds on that lookup to append a random, numbered variation
 * suffix.
 */
using System.Collections.Generic;
using com.elroria.gameEntity.model;
using com.elroria.actionRTS.entities.commons.vos;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.contexts.main.controller.services.impl
{
    public class AssetInfoService : IAssetInfoService
    {
        /// <summary>
        /// Entries are only ever added, never removed, for the lifetime of this service instance.
        /// </summary>
        private readonly Dictionary<int, string> BalancingAssetNamesCache = new Dictionary<int, string>();

        [Inject] public BalancingModel BalancingModel { get; set; }

        public string GetAssetName(int id)
        {
            string resultName;
            var success = BalancingAssetNamesCache.TryGetValue(id, out resultName);

            // Cache lookup successful?
            if (success)
            {
                return resultName;
            }
            
            // Get balancings object 
            var vo = BalancingModel.GetItemVO(id);

            // No data was found
            if (!(vo is IAssetNameRefVO))
            {
                // Ids whose item is missing or has no asset name return null and are not cached,
                // so each such call queries the model again.
                return null;
            }

            // Save result to cache
            resultName = ((IAssetNameRefVO) vo).AssetName;
            BalancingAssetNamesCache[id] = resultName;

            return resultName;
        }

        public string GetAssetName(int id, int variations)
        {
            var baseAssetName = GetAssetName(id);

            // found a name but no variation.
            if (baseAssetName == null || variations == 0)
            {
                return baseAssetName;
            }

            // The int overload of Range excludes its upper bound, so the index runs from 1 to
            // variations. For example, variations 3 with base "tank" can yield "tank_002".
            var randomVariationIndex = UnityEngine.Random.Range(1, variations + 1);
            baseAssetName = baseAssetName + "_" + randomVariationIndex.ToString("000");

            return baseAssetName;
        }
    }
}
