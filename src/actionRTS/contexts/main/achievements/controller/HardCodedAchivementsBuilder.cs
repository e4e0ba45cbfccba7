/*
 * Turns a list of achievement ids into model objects, one per id and in the same order. Each model
 * is given the service it reads when checking completion: the game entity service for player-based
 * goals and the saga map service for the campaign goal. An id that matches no constant produces a
 * null entry in the result.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.achievements.controller.services;
using com.elroria.actionRTS.contexts.main.achievements.model;
using com.elroria.actionRTS.contexts.main.achievements.model.achievementmodels;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.dao;

namespace com.elroria.actionRTS.contexts.main.achievements.controller {
    public class HardCodedAchivementsBuilder : IAchievementsLoader {
        [Inject]
        public IAchievementsDAO AchievementsDAO { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public ISagaMapService SagaMapService { get; set; }
        
        private static Dictionary<string, int> achievementValues;

        public List<AchievementModel> CreateAchievementModels(List<string> googlePlayAchievementIds) {
            List<AchievementModel> activeAchievements = new List<AchievementModel>();

            // A null input returns null rather than an empty list, and the list allocated above is
            // dropped.
            if (googlePlayAchievementIds == null) {
                return null;
            }
            // Output count equals input count. For example, the commander level id followed by an
            // unrecognised id gives a list holding a level model and then null.
            for (int i = 0; i < googlePlayAchievementIds.Count; i++) {
                string googlePlayAchievementId = googlePlayAchievementIds[i];
                AchievementModel achievementModel = CreateAchievement(googlePlayAchievementId);
                activeAchievements.Add(achievementModel);
            }

            return activeAchievements;
        }

        /// <summary>
        /// Picks the model by matching against the AchievementId constants, which can be switch
        /// labels because they are const strings.
        /// </summary>
        private AchievementModel CreateAchievement(string achievementId) {
            switch (achievementId) {
                case AchievementId.ReachCommanderLevel10:
                    return new ReachCommanderLevel10Achievement(GameEntityService);
                case AchievementId.Store20000SteelAtOneTime:
                    return new Store20000SteelAtOneTime(GameEntityService);
                case AchievementId.Store10000FuelAtOneTime:
                    return new Store10000FuelAtOneTimeAchievement(GameEntityService);
                case AchievementId.Reach1KBraveryPoints:
                    return new Reach1KBraveryPointsAchievement(GameEntityService);
                case AchievementId.DefeatStage15InTheCampaign:
                    return new DefeatStage15InTheCampaignAchievement(SagaMapService);
                // Any id without a matching case becomes null.
                default:
                    return null;
            }
        }
    }
}
