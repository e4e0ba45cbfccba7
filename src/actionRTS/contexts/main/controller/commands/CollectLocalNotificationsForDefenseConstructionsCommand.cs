/*
 * Adds at most one scheduled local notification, for the defense tower currently being upgraded,
 * timed to when its construction finishes. The delay is measured against Unity's
 * Time.realtimeSinceStartup, so ConstructionFinishingTimeInFuture has to be on that same clock.
 * The result is appended to the injected CollectAbsentLocalNotificationsVO, the same VO type the
 * other collector commands append to.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.defense.impl;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;
using com.elroria.actionRTS.localization.vos;
using Core.Localization;
using System;
using System.Collections;
using UnityEngine;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class CollectLocalNotificationsForDefenseConstructionsCommand : Command
	{
        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public CollectAbsentLocalNotificationsVO CollectLocalNotifications { get; set; }

        public CollectLocalNotificationsForDefenseConstructionsCommand()
        {

        }

        public override void Execute()
        {
            // The service is asked for one upgrading item only; when there is none, or it is not a
            // DefenseTowerModel, the as-cast gives null and nothing is added.
            DefenseTowerModel upgradingModel = DefenseService.GetUpgradingItem() as DefenseTowerModel;
            if (upgradingModel == null)
            {
                return;
            }

            // Seconds remaining, rounded down: a finishing time of 1250.7 with
            // realtimeSinceStartup at 1000.2 gives floor(250.5) = 250.
            long timePassed = (long)Math.Floor(upgradingModel.ConstructionFinishingTimeInFuture - Time.realtimeSinceStartup);
            // Constructions already due produce no notification.
            if (timePassed <= 0)
            {
                return;
            }

            // The building name is localized here and fills {BUILDINGNAME} in the title; the
            // message has no replacements.
            ScheduleLocalNotificationVO localNotification = new ScheduleLocalNotificationVO()
            {
                Delay = timePassed,
                Title = new TextLocalizeVO()
                {
                    TextId = "localNotification_defenseConstruction_title",
                    Replacements = new Hashtable()
                    {
                        { "{BUILDINGNAME}", Localize.Text(upgradingModel.Name) }
                    }
                },
                Message = new TextLocalizeVO()
                {
                    TextId = "localNotification_defenseConstruction_content"
                }
            };

            CollectLocalNotifications.LocalNotifications.Add(localNotification);
        }
	}
}
