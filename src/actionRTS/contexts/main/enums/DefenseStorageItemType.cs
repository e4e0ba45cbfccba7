/*
 * Categories of defense storage items; None is value 0 and the default.
 */
namespace com.elroria.actionRTS.contexts.main.enums {

    public enum DefenseStorageItemType {
        None,
        RatingObject,
        Tower,
        Other,
        Unknown
    }
}
