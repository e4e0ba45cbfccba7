using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.commons.model
{
    /// <summary>
    /// Something that can open a context menu (base buildings, defense items): which menu, in which
    /// state, and the construction data its buttons show.
    /// </summary>
    public interface IContextMenuItemModel
    {
        ServerEntityKey ModelUniqueId { get; }

        int BalancingId { get; }

        int SlotId { get; }

        int Level { get; }

        int ContextMenuDefinitionXmlId { get; }

        ContextDefinitionItemState ContextItemState { get; }

        bool IsMaxLevel { get; }

        int RequiredPlayerLevelToUpgrade { get; }

        PlayerBaseConstructionState ConstructionState { get; }

        /// <summary>Total construction time in seconds.</summary>
        float ConstructionTime { get; }

        /// <summary>Time (realtimeSinceStartup) when the construction ends.</summary>
        float ConstructionFinishingTimeInFuture { get; }
    }
}
