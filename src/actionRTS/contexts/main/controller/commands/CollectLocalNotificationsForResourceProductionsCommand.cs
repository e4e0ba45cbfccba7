/*
 * Schedules at most one local notification, for the resource-producing building that will reach
 * its resource limit soonest. Each producer's time to fill is derived from its remaining capacity
 * and its hourly production rate, and only the smallest positive time is kept. The notification
 * goes into the injected CollectAbsentLocalNotificationsVO with fixed title and message text ids.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;
using com.elroria.actionRTS.localization.vos;
using strange.extensions.command.impl;
using System;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class CollectLocalNotificationsForResourceProductionsCommand : Command
	{
        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public CollectAbsentLocalNotificationsVO CollectLocalNotifications { get; set; }

        public CollectLocalNotificationsForResourceProductionsCommand()
        {

        }

        public override void Execute()
        {
            // Starts at long.MaxValue so the first producer with a positive fill time always
            // becomes the current minimum.
            long lowestMaxTime = long.MaxValue;
            IPlayerBaseBuildingModel buildingWithLowestMaxTime = null;
            List<IPlayerBaseBuildingModel> buildings = PlayerBaseService.GetBuildingModels();

            for (int i = 0; i < buildings.Count; i++)
            {
                IPlayerBaseBuildingModel building = buildings[i];
                if (!building.IsResourceProducer)
                {
                    continue;
                }

                // Remaining capacity in resource units, for example 1000 - 400 = 600.
                int resourcesLeft = building.ResourceLimit - building.ResourceAmount;
                // The rate is per hour, so it is turned into a per-second rate: 720 per hour gives
                // 0.2 per second.
                float perSecProductionRate = building.ResourceProductionRate / 3600f;
                // Seconds until full, rounded down: 600 / 0.2 = 3000.
                long timeInSec = (long)Math.Floor(resourcesLeft / perSecProductionRate);
                // A building that is already full gives 0 and is skipped.
                if (timeInSec <= 0)
                {
                    continue;
                }
                
                // The comparison is strict, so on equal times the building that comes first in the
                // list is kept.
                if (timeInSec < lowestMaxTime)
                {
                    lowestMaxTime = timeInSec;
                    buildingWithLowestMaxTime = building;
                }
            }

            // No producer has a positive fill time, so there is nothing to schedule.
            if (buildingWithLowestMaxTime == null)
            {
                return;
            }

            ScheduleLocalNotificationVO localNotification = new ScheduleLocalNotificationVO()
            {
                Delay = lowestMaxTime,
                Title = new TextLocalizeVO()
                {
                    TextId = "localNotification_resourceProduction_title"
                },
                Message = new TextLocalizeVO()
                {
                    TextId = "localNotification_resourceProduction_content"
                }
            };

            CollectLocalNotifications.LocalNotifications.Add(localNotification);
        }
	}
}
