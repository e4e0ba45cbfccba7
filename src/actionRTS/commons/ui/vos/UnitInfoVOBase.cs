/*
 * Base data shared by unit info objects: level, asset name, current XP, the XP thresholds of the
 * current and next level, and current and maximum health.
 */
namespace com.elroria.actionRTS.commons.ui.vos
{
    public class UnitInfoVOBase
    {
        /// <summary>
        /// Level of unit in the config.
        /// </summary>
        public int UnitLevel { get; set; }

        public string UnitAssetName { get; set; }

        public long UnitXp { get; set; }

        public long UnitCurrentLevelRequiredXp { get; set; }

        public long UnitNextLevelRequiredXp { get; set; }

        public long UnitHealth { get; set; }

        public long UnitMaxHealth { get; set; }
    }
}
