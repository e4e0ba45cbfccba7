/*
 * Adds a local notification for the PvP retention chest to a shared collection. It runs when the
 * absent-notification collection signal is dispatched. Nothing is added when there is no local
 * player, when the player is below the PvP unlock level, or when no cooldown time remains.
 * Otherwise the delay is the remaining whole seconds, and the title and message are localization
 * keys.
 */
using System;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.services;
using com.elroria.actionRTS.localization.vos;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.commands
{
    public class CollectLocalNotificationForRetentionChestsCommand : Command
    {
        #region Inject

        [Inject]
        public CollectAbsentLocalNotificationsVO CollectLocalNotifications { get; set; }
        
        [Inject]
        public IRetentionChestService RetentionChestService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        #endregion

        public override void Execute()
        {
            var player = GameEntityService.GetOwnPlayer();

            if (player == null)
            {
                GGLog.LogWarning("No local player available.", LogMessageType.GameLogic);
                return;
            }

            var playerLevel = player.GetCurrentLevel();
            var requiredPlayerLevel = StaticDataService.GetRequiredPlayerLevelToUnlockPvp();

            if (playerLevel < requiredPlayerLevel)
                return;

            // RestartTimePvp is compared against Time.realtimeSinceStartup, so both must be on
            // that clock. For example, 1000.7 minus 400.2 is 600.5, which floors to 600.
            var secondsOfCooldownRemaining = (long) Math.Floor( RetentionChestService.RestartTimePvp - Time.realtimeSinceStartup);

            // A cooldown that has already elapsed, or is under one second away, needs no
            // notification.
            if (secondsOfCooldownRemaining <= 0)
                return;

            var pvpLocalNotification = new ScheduleLocalNotificationVO()
            {
                Delay = secondsOfCooldownRemaining,
                Title = new TextLocalizeVO()
                    {
                        TextId = "localNotification_retentionChestPvp_title"
                    },
                Message = new TextLocalizeVO()
                    {
                        TextId = "localNotification_retentionChestPvp_content"
                    }
            };

            CollectLocalNotifications.LocalNotifications.Add(pvpLocalNotification);
        }
    }
}
