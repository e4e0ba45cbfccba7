using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.map;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo {
    /// <summary>
    /// Holds the battle state and the entities updated after a battle action is committed; a
    /// finished battle also carries its rewards and unit results.
    /// </summary>
    public class CommitBattleActionConfirmVO {
        public BattleState BattleState { get; set; }
        public List<IBattleEntity> UpdatedEntities { get; set; }
        public bool IsLoggedIn { get; set; }
        public List<RewardVO> Rewards { get; set; }
        public List<RewardVO> LootBoxes { get; set; }
        /// <summary>
        /// Level and XP of each unit after the battle, for the result screen.
        /// </summary>
        public List<UnitInfoVO> Units { get; set; } = new List<UnitInfoVO>();
    }
}
