using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.contexts.main.achievements.model.achievementmodels {
    public class DefeatStage15InTheCampaignAchievement : AchievementModel {
        private readonly ISagaMapService sagaMapService;

        public DefeatStage15InTheCampaignAchievement(ISagaMapService sagaMapService) {
            this.sagaMapService = sagaMapService;
            Id = AchievementId.DefeatStage15InTheCampaign;

            // Checked only after a PvE battle has synced.
            Triggers.Add(AchievementsGameEvent.PveBattleSynced);
        }

        public override bool TriggerCompletionCheck() {
            // The level id is fixed. The achievement counts once the saga map reports that level
            // as beaten: at least one star earned on normal.
            var levelInfo = sagaMapService.GetSagaMapLevelInfoFromLevelId(115001015);

            if (levelInfo != null && levelInfo.EarnedStars[BattleDifficulty.NORMAL] > 0) {
                return true;
            } else {
                return false;
            }
        }
    }
}
