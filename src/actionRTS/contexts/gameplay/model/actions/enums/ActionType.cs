/*
 * Lists the kinds of battle action as a serializable enum whose members take implicit values 0 to
 * 8 in declaration order.
 */
using System;

namespace com.elroria.actionRTS.contexts.gameplay.model.actions.enums {
    [Serializable]
    public enum ActionType {
        UnitMove,
        EnemyAttack,
        EnemyReaction,
        UnitAttack,
        UnitDestroyed,
        EnemyDestroyed,
        Collect,
        AirStrikeAttack,
        Reveal
    }
}
