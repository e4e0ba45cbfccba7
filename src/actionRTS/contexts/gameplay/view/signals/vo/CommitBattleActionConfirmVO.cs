/*
 * Plain data holder bundling a BattleState with a list of IBattleEntity; the list is null until
 * assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo {
    public class CommitBattleActionConfirmVO {
        public BattleState BattleState { get; set; }
        public List<IBattleEntity> UpdatedEntities { get; set; }
    }
}
