/*
 * Declares a defense requirement for one storage item type: current and required amounts, and
 * whether it is fulfilled.
 */
using com.elroria.actionRTS.contexts.main.enums;

namespace com.elroria.actionRTS.contexts.main.model.defense {
    public interface IDefenseRequirementItemModel {
        DefenseStorageItemType Type { get; }
        int CurrentAmount { get; }
        int RequiredAmount { get; }
        bool IsFulfilled { get; }
    }
}
