using com.elroria.actionRTS.assetbundle.enums;
using com.elroria.actionRTS.balancing.gen.enums;
using UnityEngine;

namespace com.elroria.actionRTS.assetbundle.services
{
    /// <summary>
    /// The setting can be changed by SettingType or by string; the string overload takes an
    /// AssetBundleEnum name such as setting_winter. The two enums share names, not numbers (Alpine
    /// is 0, setting_alpine is 41), so converting between them has to go through names.
    /// </summary>
    public interface IAssetSettingService
    {  
        /// <summary>
        /// Returns current SettingType.
        /// </summary>
        /// <returns>Result can be: Alpine, Winter or Canyon.</returns>
        SettingType GetCurrentSetting();
        
        /// <summary>
        /// Changes the current setting.
        /// </summary>
        /// <param name="newSetting">New map setting. SettingType value.</param>
        void SetCurrentSetting (SettingType newSetting);
        
        /// <summary>
        /// Changes the current setting.
        /// </summary>
        /// <param name="newSetting">New map setting. AssetBundleEnum value (as string).</param>
        void SetCurrentSetting (string newSetting);
        
        /// <summary>
        /// Combines a given asset name with the current map setting.
        /// </summary>
        /// <param name="assetName">Given asset name.</param>
        /// <returns>'Combined' result.</returns>
        string GetAssetNameForCurrentSetting (string assetName);
        
        /// <summary>
        /// This method randomly assigns each map a setting for PvP battles.
        /// </summary>
        void AssignRandomSettingForPvP();
        
        /// <summary>
        /// This removes the setting string from an asset name.
        /// </summary>
        /// <param name="assetNameWithSetting">Asset name including setting.</param>
        /// <returns>Asset name without setting,</returns>
        string RemoveSettingFromAssetName(string assetNameWithSetting);

    }
}
