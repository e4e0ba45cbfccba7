/*
 * Process kinds: building construction, upgrade and deconstruction, research, unit repair, and
 * support tool or item upgrades.
 */
namespace com.elroria.actionRTS.contexts.main.enums {

    public enum ProcessType {
        BuildingConstruction,
        BuildingUpgrade,
        BuildingDeconstruction,
        Research,
        SupportToolUpgrade,
        UnitRepair,
        ItemUpgrade
    }
}
