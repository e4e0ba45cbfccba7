/*
 * Achievement met when the own player's stored steel is at least 20000 when a resources-changed
 * event arrives. The same event also prompts the fuel check, so one resource change can unlock
 * both.
 */
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.contexts.main.achievements.model.achievementmodels {
    public class Store20000SteelAtOneTime : AchievementModel {
        private readonly IGameEntityService gameEntityService;

        public Store20000SteelAtOneTime(IGameEntityService gameEntityService) {
            this.gameEntityService = gameEntityService;
            Id = AchievementId.Store20000SteelAtOneTime;

            Triggers.AddRange(new[] { AchievementsGameEvent.ResourcesChanged });
        }

        public override bool TriggerCompletionCheck() {
            long steel = gameEntityService.GetOwnPlayer().GetSteel();
            if (steel >= 20000) {
                return true;
            } else {
                return false;
            }
        }
    }
}
