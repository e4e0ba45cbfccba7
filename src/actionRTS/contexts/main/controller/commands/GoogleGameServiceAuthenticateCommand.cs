/*
 * Signs the player in to Google Play Games and, on success, reconciles the local game with the
 * cloud save before pushing any unsynced achievements. When the cloud metadata shows strictly more
 * play time than the local total, the cloud save is restored. On success the restore opens a
 * dialog whose button reloads through the Reset scene. When there is no cloud save, or the local
 * save is at least ten days old, the local game is uploaded instead.
 * GoogleGameServiceAuthenticateConfirmSignal is dispatched with the login result in every case,
 * after these calls have been started.
 */
using System;
using com.elroria.actionRTS.contexts.main.controller.signals;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using com.elroria.ggLog;
using com.elroria.actionRTS.commons.ui.vos;
using GooglePlayGames.BasicApi.SavedGame;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    
    public class GoogleGameServiceAuthenticateCommand : Command
    {
        
        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }

        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public IGoogleGameServicesService GoogleGameServicesService { get; set; }

        [Inject]
        public GoogleGameServiceAuthenticateConfirmSignal AuthenticateConfirmSignal { get; set; }

        [Inject]
        public IAchievementsDAO AchievementsDAO { get; set; }
        
        public override void Execute()
        {
            // AuthenticateUser first adds the session time not yet counted to the stored total, so
            // the comparison with the cloud save below includes this session.
            GoogleGameServicesService.AuthenticateUser((loginSuccess, savedGameMetadata) =>
            {   
                // A failed login skips both save reconciliation and achievement sync; only the
                // confirm signal below runs, carrying false.
                if (loginSuccess)
                {
                    if (savedGameMetadata != null)
                    {
                        GGLog.Log("[Auth] Saved Game Play Time: " + savedGameMetadata.TotalTimePlayed.Ticks + " | Current Play Time: " + UserPrefsService.TotalGameplayTimeTicks, LogMessageType.GoogleGameService);
                        // Cloud wins only when its tick count is strictly greater, so equal play
                        // time keeps the local game. For example, a cloud total of 5,000 ticks
                        // against a local total of 4,000 triggers a restore, while 4,000 against
                        // 4,000 falls through to the age check.
                        if (savedGameMetadata.TotalTimePlayed.Ticks > UserPrefsService.TotalGameplayTimeTicks)
                        {
                            // If the restore reports failure, nothing is shown and the local state
                            // is left as it was.
                            GoogleGameServicesService.RestoreSavedGame(savedGameMetadata, restoreSuccess =>
                            {
                                if (restoreSuccess)
                                {
                                    // The dialog is forced to the foreground, and its confirm
                                    // action reloads through the Reset scene with an empty
                                    // parameter dictionary and IsInitialLoading true.
                                    OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("SaveGameRestoredDialog", "Default"), new SaveGameRestoredDialogPropertiesVO(() => {
                                        LoadSceneSignal.Dispatch(SceneEnum.Reset, new System.Collections.Generic.Dictionary<string, object>(), true);
                                    })), DialogPriority.ForceForeground);
                                }
                            });
                        }
                        else if (DateTime.Now.Ticks - UserPrefsService.LastGameSaveTimeTicks >= TimeSpan.TicksPerDay * 10) 
                        {
                            // This branch is reached only when the local game has at least as much
                            // play time as the cloud and the last save is ten or more days old:
                            // TicksPerDay × 10 is 8,640,000,000,000 ticks. It measures age against
                            // DateTime.Now, which is local time.
                            GoogleGameServicesService.SavePlayerGame();
                        }                    
                    }
                    else //we don't have an upload save -> try to upload it
                    {
                        // No cloud metadata exists yet, so the local game is uploaded as the first
                        // cloud save.
                        GoogleGameServicesService.SavePlayerGame();
                    }

                    // Achievements are pushed only after a successful login, and after the save
                    // decision has been started.
                    SyncAchievementsWithGooglePlay();
                }

                // Dispatched for both outcomes, so listeners must check the flag rather than treat
                // the signal as success.
                AuthenticateConfirmSignal.Dispatch(loginSuccess);
            });
        }

        /// <summary>
        /// Requests progress 100 for each achievement the DAO reports as unsynced. An achievement
        /// is marked synced only inside its own success callback, so a failed request leaves it
        /// unmarked in the DAO. An empty list sends nothing.
        /// </summary>
        private void SyncAchievementsWithGooglePlay()
        {
            var achievements = AchievementsDAO.GetUnsyncedAchievements();
            
            GGLog.Log("AA: GoogleGameServiceAuthenticateCommand.OnLoadAchievements(): Unsynced Achievements: " + achievements.Count, LogMessageType.GoogleGameService);

            for (int i = 0; i < achievements.Count; i++)
            {
                // The variable is declared inside the loop body, so each callback captures its own
                // achievement rather than the last one in the list.
                var achievement = achievements[i];
                GoogleGameServicesService.SetAchievementProgress(achievement, 100, success =>
                {
                    GGLog.Log("AA: GoogleGameServiceAuthenticateCommand.OnLoadAchievements(): Status: " + success, LogMessageType.GoogleGameService);
                    if (success)
                    {
                        GGLog.Log("AA: GoogleGameServiceAuthenticateCommand.OnLoadAchievements(): Achievement: " + achievement + " synced!", LogMessageType.GoogleGameService);
                        AchievementsDAO.SetAchievementAsSynced(achievement);
                    }
                    else
                    {
                        GGLog.Log("AA: GoogleGameServiceAuthenticateCommand.OnLoadAchievements(): Achievement: " + achievement + " could not be synced!", LogMessageType.GoogleGameService);
                    }
                });    
            }
        }
    }
}
