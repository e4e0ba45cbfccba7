using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.network;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services
{
    /// <summary>
    /// Plays back a recorded PvP battle one logged action after another.
    /// </summary>
    public interface IReplayService
    {
        bool ReplayStarted { get; }
        ReplayBattleStatus BattleResult { get; }
        int NextActionIndex { get; set; }
        ReplayBattleActionData GetAction(int index);
        ServerEntityKey GetEntityById(int uniqueId);
        void Init(ReplayData replayData);
    }
}
