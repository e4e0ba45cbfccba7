/*
 * Keeps the current map setting, which starts as Alpine, and turns asset names into their setting
 * variants and back. The lazily created Instance holds that state, so callers that share it see
 * the same setting. The setting comes from an enum value, from a bundle or setting name, or at
 * random for PvP. GetAssetNameForCurrentSetting adds the setting in front, and
 * RemoveSettingFromAssetName strips it off again.
 */
using System;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.assetbundle.services.impl
{
    /// <summary>
    /// Holds the map setting (Alpine, Winter, Canyon) whose asset variants are used. Setting
    /// specific assets are named with the setting in front, as in "Winter_Terrain_Inner".
    /// </summary>
    public class AssetSettingService : IAssetSettingService
    {
        private const string SettingBundlePrefix = "setting_";

        private static AssetSettingService instance;

        private SettingType currentSetting = SettingType.Alpine;

        public static AssetSettingService Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AssetSettingService();
                }
                return instance;
            }
        }

        public SettingType GetCurrentSetting()
        {
            return currentSetting;
        }

        public void SetCurrentSetting(SettingType newSetting)
        {
            currentSetting = newSetting;
        }

        /// <summary>
        /// Takes a bundle name such as "setting_winter" (or a plain setting name such as "Winter");
        /// an unknown name selects Alpine.
        /// </summary>
        public void SetCurrentSetting(string newSetting)
        {
            string name = newSetting == null ? string.Empty : newSetting.Trim();
            // The prefix check ignores case, so "Setting_Winter" becomes "Winter"; a plain
            // "Winter" passes through unchanged.
            if (name.StartsWith(SettingBundlePrefix, StringComparison.OrdinalIgnoreCase))
            {
                name = name.Substring(SettingBundlePrefix.Length);
            }

            SettingType setting;
            // Parsing ignores case, so "winter" matches Winter. TryParse also accepts numeric
            // strings, and IsDefined rejects numbers that name no member. A null input has become
            // an empty name, which fails to parse and falls back to Alpine.
            if (!Enum.TryParse(name, true, out setting) || !Enum.IsDefined(typeof(SettingType), setting))
            {
                GGLog.LogWarning("Unknown asset setting '" + newSetting + "', using " + SettingType.Alpine, LogMessageType.Assets);
                setting = SettingType.Alpine;
            }
            currentSetting = setting;
        }

        public string GetAssetNameForCurrentSetting(string assetName)
        {
            // Uses the enum member's name as written, e.g. Winter with "Terrain_Inner" gives
            // "Winter_Terrain_Inner".
            return currentSetting + "_" + assetName;
        }

        public void AssignRandomSettingForPvP()
        {
            Array settings = Enum.GetValues(typeof(SettingType));
            // The upper bound of the integer Random.Range is exclusive, so each defined setting
            // can be picked, Alpine included.
            currentSetting = (SettingType)settings.GetValue(UnityEngine.Random.Range(0, settings.Length));
        }

        public string RemoveSettingFromAssetName(string assetNameWithSetting)
        {
            if (string.IsNullOrEmpty(assetNameWithSetting))
            {
                return assetNameWithSetting;
            }

            // Matching ignores case and the first matching setting wins; only one prefix is
            // removed, e.g. "winter_Tree" gives "Tree".
            foreach (string setting in Enum.GetNames(typeof(SettingType)))
            {
                string prefix = setting + "_";
                if (assetNameWithSetting.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                {
                    return assetNameWithSetting.Substring(prefix.Length);
                }
            }
            return assetNameWithSetting;
        }
    }
}
