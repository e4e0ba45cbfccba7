/*
 * Precondition that passes when the own player's current level is at least the level given at
 * construction.
 */
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionPlayerIsLevel : IPreConditionValidator
    {
        private readonly int UserLevel;
        private readonly IGameEntityService GameEntityService;
        public PreConditionPlayerIsLevel(IGameEntityService gameEntity, int userLevel)
        {
            UserLevel = userLevel;
            GameEntityService = gameEntity;
            Target = null;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            var player = GameEntityService.GetOwnPlayer();
            if (player == null)
            {
                // With no own player yet the check passes, unlike
                // PreConditionAnyUnitWithMaximumLevelCap, which fails in that case.
                return true;
            }
            // Inclusive: a player at level 5 passes a requirement of 5.
            return player.GetCurrentLevel() >= UserLevel;
        }
    }
}
