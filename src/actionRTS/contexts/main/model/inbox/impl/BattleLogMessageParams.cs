/*
 * Extra data for a battle report message: whether the player was the attacker, the outcome,
 * rewards, lootboxes and the server's battle id. Both lists start null until assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

namespace com.elroria.actionRTS.contexts.main.model.inbox.impl
{
    public class BattleLogMessageParams : IInboxMessageParams
    {
        public BattleLogMessageParams()
        {
        }

        public bool IsAttacker { get; set; }

        public List<ILootboxModel> Lootboxes { get; set; }

        public List<RewardVO> Rewards { get; set; }

        public bool WasAttackSuccessful { get; set; }

        public int ServerBattleId { get; set; }
    }
}
