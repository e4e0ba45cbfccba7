/*
 * Achievement met once the own player's PvP points, read fresh on each check, reach 1000, and
 * checked only on a bravery-points-changed event. For example, 999 fails and 1000 passes.
 */
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.contexts.main.achievements.model.achievementmodels {
    public class Reach1KBraveryPointsAchievement : AchievementModel {
        private readonly IGameEntityService gameEntityService;

        public Reach1KBraveryPointsAchievement(IGameEntityService gameEntityService) {
            this.gameEntityService = gameEntityService;
            Id = AchievementId.Reach1KBraveryPoints;

            Triggers.Add(AchievementsGameEvent.BraveryPointsChanged);
        }

        public override bool TriggerCompletionCheck() {
            int pvpPoints = gameEntityService.GetOwnPlayer().GetPvpPoints();
            if (pvpPoints >= 1000) {
                return true;
            } else {
                return false;
            }
        }
    }
}
