using com.elroria.actionRTS.contexts.main.model.localData;
using Gen.Com.Elroria.Rts.Commands.Requests;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services
{
    /// <summary>
    /// Turns logged battles into the server's battle requests.
    /// </summary>
    public interface IServerSyncService
    {
        RequestExecutePveBattleNetwork CreateRequestPveBattle(BattleLogLocalData battle, bool offlineBattle = false);
        RequestExecutePvpBattleNetwork CreateRequestPvpBattle(BattleLogLocalData battle, bool offlineBattle = false);

        /// <summary>
        /// Sends a battle that was played offline to the server for validation.
        /// </summary>
        void SyncBattle(BattleLogLocalData battle);
    }
}
