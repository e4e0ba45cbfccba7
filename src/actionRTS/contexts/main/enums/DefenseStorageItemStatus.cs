/*
 * Lists a defense storage item's states: available, all used, no free tiles, or layout limit
 * reached.
 */
namespace com.elroria.actionRTS.contexts.main.enums {

    public enum DefenseStorageItemStatus {
        Available,
        AllUsed,
        NoTilesAvailable,
        LayoutLimitReached
    }
}
