using System.Collections.Generic;
using com.elroria.ggLog;
using UnityEngine;

namespace com.elroria.assetbundle.assetprovider
{
    /// <summary>
    /// A configuration with all the definitions about which of the assets has multiple variations and how should these
    /// assets be loaded/configured.
    /// </summary>
    public class AssetVariationConfiguration : ScriptableObject
    {
        [SerializeField] private List<AssetVariationDefinition> configs = new List<AssetVariationDefinition>();
        [SerializeField] private bool seasonEventActive;
        [SerializeField] private string seasonEventId;

        /// <summary>
        /// The configurations held in a dictionary with their AssetId as key
        /// </summary>
        [SerializeField] private Dictionary<string, AssetVariationDefinition> configByAssetId;
        /// <summary>
        /// The configurations with a prioritary priority type
        /// </summary>
        [SerializeField] private Dictionary<string, AssetVariationDefinition> priorityConfigByAssetId;
        /// <summary>
        /// The configurations with mixed priority type
        /// </summary>
        [SerializeField] private Dictionary<string, AssetVariationDefinition> mixedConfigByAssetId;
        /// <summary>
        /// These dictionaries and the HashSet are not serialized by Unity. They are null until
        /// RefreshDictionary runs.
        /// </summary>
        [SerializeField] private HashSet<string> collidingIds;

        public string SeasonEventId
        {
            get { return seasonEventId; }
        }

        /// <summary>
        /// Determines whether a season event should be taken into account when loading asset variations
        /// </summary>
        public bool SeasonEventActive
        {
            get
            {
                // An active event with no id counts as inactive, so variation ids never end in a
                // bare "_season_" here.
                if (seasonEventActive && string.IsNullOrEmpty(seasonEventId))
                {
                    GGLog.Log(UnityEngine.LogType.Error, "[AssetVariationConfiguration] A season event is marked as active, but its id was not filled!", LogMessageType.Assets);
                    return false;
                }

                return seasonEventActive;
            }
        }

        /// <summary>
        /// Checks whether this configuration contains any colliding entries (such as the same asset id being configured with different priorities)
        /// </summary>
        public bool HasDuplicates
        {
            get
            {
                if (collidingIds == null)
                {
                    return false;
                }

                return collidingIds.Count > 0;
            }
        }

        /// <summary>
        /// The list of asset variation definitions
        /// </summary>
        public List<AssetVariationDefinition> Variations
        {
            get
            {
                return configs;
            }
        }

        /// <summary>
        /// Gets the variation config for a given asset id
        /// </summary>
        /// <param name="id">The asset id to check</param>
        /// <returns>The asset's variation config</returns>
        public AssetVariationDefinition GetVariationDefinition(string id)
        {
            // Lookup order matters only if an id is in several dictionaries. RefreshDictionary
            // puts each id in exactly one.
            if (priorityConfigByAssetId.ContainsKey(id))
            {
                return priorityConfigByAssetId[id];
            }

            if (configByAssetId.ContainsKey(id))
            {
                return configByAssetId[id];
            }

            if (mixedConfigByAssetId.ContainsKey(id))
            {
                return mixedConfigByAssetId[id];
            }

            return null;
        }

        /// <summary>
        /// Check if a given asset id corresponds to any of the configs.
        /// </summary>
        /// <param name="id">The asset id to check</param>
        /// <returns>True if the asset id is within any of the configs.</returns>
        public bool ConfigsContainEntry(string id)
        {
            // These are null until OnValidate or RefreshDictionary runs. In that case nothing
            // counts as configured.
            if (configByAssetId == null || priorityConfigByAssetId == null || mixedConfigByAssetId == null)
            {
                return false;
            }

            return configByAssetId.ContainsKey(id) || priorityConfigByAssetId.ContainsKey(id) || mixedConfigByAssetId.ContainsKey(id);
        }

        /// <summary>
        /// Checks if a given id has colliding entries in this configuration
        /// </summary>
        /// <param name="id">The asset id to check</param>
        /// <returns>True if the asset id is present in any of the colliding sets</returns>
        public bool IsColliding(string id)
        {
            if (collidingIds == null)
            {
                return false;
            }

            return collidingIds.Contains(id);
        }

        /// <summary>
        /// Rebuilds the variation dictionaries from the loaded definitions
        /// </summary>
        public void RefreshDictionary()
        {
            configByAssetId = new Dictionary<string, AssetVariationDefinition>();
            priorityConfigByAssetId = new Dictionary<string, AssetVariationDefinition>();
            mixedConfigByAssetId = new Dictionary<string, AssetVariationDefinition>();
            collidingIds = new HashSet<string>();
            for (int i = 0; i < configs.Count; i++)
            {
                AssetVariationDefinition entry = configs[i];
                // The first definition of an id wins. Later ones, whatever their priority, and
                // entries with empty ids go to collidingIds.
                if (!(priorityConfigByAssetId.ContainsKey(entry.AssetId) || configByAssetId.ContainsKey(entry.AssetId) || mixedConfigByAssetId.ContainsKey(entry.AssetId)) && !string.IsNullOrEmpty(entry.AssetId))
                {
                    switch (entry.Priority)
                    {
                        case VariationPriorityType.Mixed:
                            mixedConfigByAssetId.Add(entry.AssetId, entry);
                            break;
                        case VariationPriorityType.Normal:
                            configByAssetId.Add(entry.AssetId, entry);
                            break;
                        case VariationPriorityType.Prioritary:
                            priorityConfigByAssetId.Add(entry.AssetId, entry);
                            break;
                    }
                }
                else
                {
                    // Empty or null ids also land here, and a null id would throw in HashSet.Add.
                    collidingIds.Add(entry.AssetId);
                }
            }

        }

        /// <summary>
        /// Unity calls this in the editor when serialized fields change. At runtime,
        /// RefreshDictionary must be called explicitly.
        /// </summary>
        private void OnValidate()
        {
            RefreshDictionary();
        }
    }
}
