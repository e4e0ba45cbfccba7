/*
 * Base contract for battle map objects: each can be cloned and carries a server entity key plus a
 * combat slot and a booster slot that hold consumable models.
 */
using System;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.model.map {
    public interface IBattleEntity : ICloneable {
        ServerEntityKey ModelUniqueId { get; set; }
        IConsumableModel CombatSlot { get; set; }
        IConsumableModel BoosterSlot { get; set; }
    }
}
