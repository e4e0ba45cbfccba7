/*
 * Adds a local notification to the list in the injected CollectAbsentLocalNotificationsVO for each
 * base building whose construction is still running. The delay is the whole seconds left until the
 * construction finishes, measured against Unity's realtimeSinceStartup clock, so
 * FinishingTimeInFuture must be on that same clock. Nothing is scheduled here; the command only
 * appends to the shared list.
 */
namespace com.elroria.actionRTS.contexts.main.notifications.controller.commands
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.model.playerBase;
    using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;
    using com.elroria.actionRTS.localization.vos;
    using Core;
    using Core.Localization;
    using strange.extensions.command.impl;
    using UnityEngine;

    public class CollectLocalNotificationsForBaseConstructionsCommand : Command
    {
        [Inject]
        public CollectAbsentLocalNotificationsVO CollectLocalNotifications { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        public override void Execute()
        {
            List<IPlayerBaseBuildingModel> buildings = this.PlayerBaseService.GetBuildingModels();

            for (var i = 0; i < buildings.Count; i++)
            {
                IPlayerBaseBuildingModel building = buildings[i];
                // Buildings without a construction have nothing to notify about.
                if (building.Construction == null)
                {
                    continue;
                }

                // Finishing at 1250.7 with the clock at 1000.2 gives 250.5, floored to a 250
                // second delay.
                long secondsDifference = (long) Math.Floor(building.Construction.FinishingTimeInFuture - Time.realtimeSinceStartup);

                // Constructions finishing within the current second or already due get no
                // notification.
                if (secondsDifference <= 0)
                {
                    continue;
                }

                // Building names are localized now, when the list is collected, into the
                // {BUILDINGNAME} placeholder.
                var constructionNotification = new ScheduleLocalNotificationVO
                {
                    Delay = secondsDifference,
                    Title = new TextLocalizeVO
                    {
                        TextId = "localNotification_buildingConstruction_title",
                        Replacements = new Hashtable()
                    {
                        {
                            "{BUILDINGNAME}", Localize.Text(building.Name)
                        }
                    }
                    },
                    Message = new TextLocalizeVO
                    {
                        TextId = "localNotification_buildingConstruction_content"
                    }
                };

                this.CollectLocalNotifications.LocalNotifications.Add(constructionNotification);
            }
        }
    }
}
