/*
 * Precondition that passes only when a current battle log exists and its battle type equals 1.
 */
using com.elroria.actionRTS.contexts.gameplay.controller.services;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionIsPvpBattle : IPreConditionValidator
    {
        private readonly IBattleLogService _battleLog;

        public PreConditionIsPvpBattle(IBattleLogService battleLog)
        {
            _battleLog = battleLog;
            Target = null;
        }
        
        public object Target { get; private set; }
        
        public bool Validate()
        {
            // Each operand guards the next, so a missing service or missing local data yields
            // false instead of throwing.
            return _battleLog != null
                   && _battleLog.GetCurrentBattleLogLocalData() != null
                   && _battleLog.GetCurrentBattleLogLocalData().BattleType == 1;
        }
    }
}
