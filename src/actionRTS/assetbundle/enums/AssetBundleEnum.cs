/*
 * Lists the asset bundle names as enum members, sorted alphabetically, with implicit values
 * counting up from zero: basemanagement_buildings is 0 and unit_standard_tank_lvl_01_05 is 48.
 * Adding a member in its sorted place shifts the number of every member after it, so stored
 * numbers would then point at other bundles. Names use lower case and underscores.
 */
namespace com.elroria.actionRTS.assetbundle.enums
{
    public enum AssetBundleEnum
    {
        basemanagement_buildings,
        basemanagement_common,
        commons_3d,
        commons_asset_setting,
        commons_audio_gui_sfx,
        commons_balancing,
        commons_config,
        commons_defense_maps,
        commons_dummy,
        commons_fx,
        commons_loca,
        commons_misc,
        commons_music,
        commons_splatmaps,
        commons_ui,
        defense,
        gameplay,
        gameplay_audio_music,
        gameplay_audio_sfx,
        gameplay_defense_collectible,
        gameplay_defense_tower_anti_air_heavy,
        gameplay_defense_tower_anti_air_standard,
        gameplay_defense_tower_anti_tank_standard,
        gameplay_defense_tower_construction_site,
        gameplay_defense_tower_mortar,
        gameplay_defense_tower_stealth,
        gameplay_tank_barrier_lvl_01,
        gameplay_tank_mine_lvl_01,
        gameplay_towers_anti_tank_heavy,
        gameplay_towers_boss_heavytank,
        gameplay_towers_boss_standardtank,
        gameplay_towers_combo,
        gameplay_towers_combo_sniper,
        /// <summary>
        /// The chapter maps are 33 to 39, and zero-padded numbers keep them in chapter order when
        /// sorted.
        /// </summary>
        maps_chapter_00,
        maps_chapter_01,
        maps_chapter_02,
        maps_chapter_03,
        maps_chapter_04,
        maps_chapter_05,
        maps_chapter_06,
        sagamap,
        /// <summary>
        /// The three setting members are 41 to 43 in alphabetical order, while SettingType runs
        /// Alpine, Winter, Canyon, so their numbers do not line up.
        /// </summary>
        setting_alpine,
        setting_canyon,
        setting_winter,
        unit_heavy_heli_lvl_01_05,
        unit_heavy_tank_lvl_01_05,
        unit_mortar_tank_lvl_01_05,
        unit_standard_heli_lvl_01_05,
        unit_standard_tank_lvl_01_05
    }
}
