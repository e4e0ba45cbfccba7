/*
 * Declares a base unit model: asset name, unit and unit level ids, entity token and key, repair
 * timing and health.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.contexts.main.model {

    public interface IPlayerBaseUnitModel {

        /// <summary>
        /// The only settable member of this interface.
        /// </summary>
        string AssetName { get; set; }

        int UnitId { get; }

        int UnitLevelId { get; }

        IGameEntityToken EntityToken { get; }

        ServerEntityKey EntityKey { get; }

        float RepairFinishingTimeInFuture { get; }
        float RepairSecondsToFinish { get; }
        bool IsRepairing { get; }

        int HealthPoints { get; }

        int MaxHealthPoints { get; }
    }
}
