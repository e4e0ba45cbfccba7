/*
 * Achievement met when the fuel the own player holds is at least 10000 when a resources-changed
 * event arrives. It reads the current stored amount each time, so 9999 fails and 10000 passes.
 */
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.contexts.main.achievements.model.achievementmodels {
    public class Store10000FuelAtOneTimeAchievement : AchievementModel {
        private readonly IGameEntityService gameEntityService;

        public Store10000FuelAtOneTimeAchievement(IGameEntityService gameEntityService) {
            this.gameEntityService = gameEntityService;
            Id = AchievementId.Store10000FuelAtOneTime;

            Triggers.Add(AchievementsGameEvent.ResourcesChanged);
        }

        public override bool TriggerCompletionCheck() {
            long fuel = gameEntityService.GetOwnPlayer().GetFuel();
            if (fuel >= 10000) {
                return true;
            } else {
                return false;
            }
        }
    }
}
