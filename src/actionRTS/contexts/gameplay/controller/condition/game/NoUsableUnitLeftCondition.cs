using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.contexts.gameplay.model.map;
using com.elroria.condition;

namespace com.elroria.actionRTS.contexts.gameplay.controller.condition.game
{
    /// <summary>
    /// The player has nothing left to fight with: every unit on the map is destroyed or out of
    /// shots, and no unit in reserve can still be brought onto the map (dead, or the spawn limit
    /// is reached).
    /// </summary>
    public class NoUsableUnitLeftCondition : ICondition
    {
        private readonly IBattleService battleService;

        public NoUsableUnitLeftCondition(IBattleService battleService)
        {
            this.battleService = battleService;
        }

        public bool IsSatisfied()
        {
            if (battleService.BattleModel == null)
            {
                return false;
            }

            List<IUnitModel> units = battleService.BattleModel.UnitsFromPlayer;
            bool spawnLimitReached = battleService.IsSpawnLimitReached();
            for (int i = 0; units != null && i < units.Count; i++)
            {
                IUnitModel unit = units[i];
                if (unit.IsDead || unit.HealthPoints <= 0)
                {
                    continue;
                }

                if (unit.IsSpawned ? unit.HasShotsLeft : !spawnLimitReached)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
