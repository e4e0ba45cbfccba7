/*
 * Describes a cloneable consumable kept in a battle entity slot: two ids, a settable amount, a
 * percent value and a battle consumable type.
 */
using System;
using com.elroria.actionRTS.contexts.gameplay.enums;

namespace com.elroria.actionRTS.contexts.gameplay.model.map
{
    public interface IConsumableModel : ICloneable
    {
        int ConsumableId { get; }
        int ConsumableLevelId { get; }
        int Amount { get; set; }
        float Percent { get; }
        BattleConsumableType Type { get; }
    }
}
