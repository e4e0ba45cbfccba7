/*
 * Achievement met once the own player's current level is 10 or more, checked on each level-up
 * event. Level 9 fails, 10 passes, and a player already above 10 also passes at the next level-up.
 */
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.contexts.main.achievements.model.achievementmodels {
    public class ReachCommanderLevel10Achievement : AchievementModel {
        private readonly IGameEntityService gameEntityService;

        public ReachCommanderLevel10Achievement(IGameEntityService gameEntityService) {
            this.gameEntityService = gameEntityService;
            Id = AchievementId.ReachCommanderLevel10;

            Triggers.Add(AchievementsGameEvent.PlayerLevelUp);
        }

        public override bool TriggerCompletionCheck() {
            int currentPlayerLevel = gameEntityService.GetOwnPlayer().GetCurrentLevel();
            if (currentPlayerLevel >= 10) {
                return true;
            } else {
                return false;
            }
        }
    }
}
