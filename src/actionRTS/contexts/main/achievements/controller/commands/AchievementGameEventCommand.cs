/*
 * Runs once for each game event dispatched through the achievement signal. It asks the service
 * which still-locked achievements list that event as a trigger and runs each one's completion
 * check. For each that passes, it records the unlock locally, drops it from the service's locked
 * list, and reports it to the game services backend. The local record is written before the remote
 * call, and the synced flag is set later, from the callback, and only when the backend reports
 * success.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.achievements.controller.services;
using com.elroria.actionRTS.contexts.main.achievements.model;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.dao;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using UnityEngine.Events;

namespace com.elroria.actionRTS.contexts.main.achievements.controller.commands {
    public class AchievementGameEventCommand : Command {
        public AchievementGameEventCommand() {
        }

        [Inject]
        public AchievementsGameEvent AchievementsGameEvent { get; set; }

        [Inject]
        public IAchievementsService AchievementsService { get; set; }

        [Inject]
        public IGoogleGameServicesService GoogleGameServicesService { get; set; }

        [Inject]
        public IAchievementsDAO AchievementsDAO { get; set; }

        public override void Execute() {
            CheckCompletedAchievements();
        }

        private void CheckCompletedAchievements() {
            // The service returns a newly built list, so removing achievements from the service
            // inside the loop below does not shift this list's indices.
            List<AchievementModel> lockedAchievements = AchievementsService.GetAchievementsForGameEvent(AchievementsGameEvent);

            for (int i = 0; i < lockedAchievements.Count; i++) {
                AchievementModel lockedAchievement = lockedAchievements[i];
                bool achievementUnlocked = lockedAchievement.TriggerCompletionCheck();
                if (achievementUnlocked) {
                    GGLog.Log($"AA: AchievementGameEventCommand.CheckCompletedAchievements(): Achievement: {AchievementsGameEvent} unlocked!", LogMessageType.GoogleGameService);
                    // The unlock is stored before the remote report, so it is kept whatever the
                    // backend answers.
                    AchievementsDAO.SaveAchievement(lockedAchievement.Id);
                    AchievementsService.RemoveAchievement(lockedAchievement.Id);
                    // Passes 100 as the progress value. The callback can run later, and a report
                    // that fails leaves the achievement saved but not flagged as synced.
                    GoogleGameServicesService.SetAchievementProgress(lockedAchievement.Id, 100, (success) => {
                        if (success) {
                            GGLog.Log($"AA: AchievementGameEventCommand.CheckCompletedAchievements(): Achievement: {AchievementsGameEvent} synced!", LogMessageType.GoogleGameService);
                            AchievementsDAO.SetAchievementAsSynced(lockedAchievement.Id);
                        }
                    });
                }
            }
        }
    }
}
