/*
 * Extends the battle log data with a difficulty and a saga map level id. Being internal, it can
 * only be created inside its own assembly.
 */
using com.elroria.actionRTS.contexts.gameplay.enums;

namespace com.elroria.actionRTS.contexts.main.model.inbox.impl
{
    internal class PveBattleLogMessageParams : BattleLogMessageParams
    {
        public PveBattleLogMessageParams()
        {
        }

        public BattleDifficulty Difficulty { get; set; }

        public int SagamapLevelId { get; set; }
    }
}
