/*
 * Precondition that passes once the own player's current level reaches the level required to
 * unlock PvP, supplied at construction.
 */
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.teachings.controller.preconditions
{
    public class PreConditionPvpUnlocked : IPreConditionValidator
    {
        private readonly IGameEntityService gameEntityService;
        private readonly int requiredPlayerLevelToUnlockPvp;

        public PreConditionPvpUnlocked(IGameEntityService gameEntityService, int requiredPlayerLevelToUnlockPvp)
        {
            this.gameEntityService = gameEntityService;
            this.requiredPlayerLevelToUnlockPvp = requiredPlayerLevelToUnlockPvp;
        }

        public object Target { get; private set; }

        public bool Validate()
        {
            // Same inclusive comparison as PreConditionPlayerIsLevel, but with no check for a
            // missing own player, so one must exist.
            return gameEntityService.GetOwnPlayer().GetCurrentLevel() >= requiredPlayerLevelToUnlockPvp;
        }
    }
}
