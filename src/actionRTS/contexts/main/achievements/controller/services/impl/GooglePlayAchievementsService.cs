/*
 * Keeps the list of achievement models that are still locked and answers which of them react to a
 * given game event. Init computes the locked ids as every known id minus those the DAO reports as
 * unlocked, builds models from them, and stores the list. The event command then queries the list
 * and removes entries as they unlock. The list is null until Init has run.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.achievements.model;
using com.elroria.actionRTS.dao;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.achievements.controller.services.impl {
    public class GooglePlayAchievementsService : IAchievementsService {
        [Inject]
        public IAchievementsLoader AchievementsLoader { get; set; }

        [Inject]
        public IAchievementsDAO AchievementsDAO { get; set; }

        private List<AchievementModel> lockedAchievements;

        public void Init() {
            List<string> lockedAchievementIds = GetLockedAchievementIds();

            lockedAchievements = AchievementsLoader.CreateAchievementModels(lockedAchievementIds);

            GGLog.Log($"AA: GooglePlayAchievementsService.Init(): Created achievement models: {lockedAchievements.Count}", LogMessageType.GoogleGameService);
        }

        /// <summary>
        /// Example: with known ids A through E, and A and C unlocked, the result is B, D, E in
        /// their original order.
        /// </summary>
        private List<string> GetLockedAchievementIds() {
            List<string> unlockedAchievements = AchievementsDAO.GetUnlockedAchievements();
            List<string> achievementIds = AchievementId.GetAchievementIds();

            for (int i = 0; i < unlockedAchievements.Count; i++) {
                string unlockedAchievement = unlockedAchievements[i];
                // Remove drops only the first match and does nothing for an id that is not in the
                // list, so unknown unlocked ids leave the result unchanged.
                achievementIds.Remove(unlockedAchievement);
            }

            return achievementIds;
        }

        /// <summary>
        /// A model is added at most once, even if it lists the event more than once. The result is
        /// a new list, separate from the stored one.
        /// </summary>
        public List<AchievementModel> GetAchievementsForGameEvent(AchievementsGameEvent achievementsGameEvent) {
            List<AchievementModel> achievementsForTrigger = new List<AchievementModel>();
            for (int i = 0; i < lockedAchievements.Count; i++) {
                AchievementModel lockedAchievement = lockedAchievements[i];
                if (lockedAchievement.Triggers.Contains(achievementsGameEvent)) {
                    achievementsForTrigger.Add(lockedAchievement);
                }
            }

            return achievementsForTrigger;
        }

        /// <summary>
        /// Matches on the id string, not on the model instance.
        /// </summary>
        public void RemoveAchievement(string activeAchievementId) {
            for (int i = 0; i < lockedAchievements.Count; i++) {
                AchievementModel lockedAchievement = lockedAchievements[i];
                if (lockedAchievement.Id == activeAchievementId) {
                    lockedAchievements.RemoveAt(i);
                }
            }
        }
    }
}
