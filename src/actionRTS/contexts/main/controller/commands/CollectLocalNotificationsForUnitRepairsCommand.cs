/*
 * Schedules one local notification for each player unit that is under repair, timed to when the
 * repair completes. The remaining seconds come from the formula service, using the unit's level id
 * and its current and maximum health. The unit's display name is looked up through its static
 * level data and placed in the message. Every notification is appended to the injected
 * CollectAbsentLocalNotificationsVO.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.notifications.controller.signals.vos;
using com.elroria.actionRTS.localization.utils;
using com.elroria.actionRTS.localization.vos;
using Core.Localization;
using strange.extensions.command.impl;
using System;
using System.Collections;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class CollectLocalNotificationsForUnitRepairsCommand : Command
	{
        [Inject]
        public IFormulaService FormulaService { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public CollectAbsentLocalNotificationsVO CollectLocalNotifications { get; set; }

        public CollectLocalNotificationsForUnitRepairsCommand()
        {

        }

        public override void Execute()
        {
            List<IPlayerBaseUnitModel> units = PlayerBaseService.GetUnitModels();
            for (int i = 0; i < units.Count; i++)
            {
                IPlayerBaseUnitModel unit = units[i];
                // Units that are not repairing are skipped, so the number of notifications equals
                // the number of repairing units with time left.
                if (!unit.IsRepairing)
                {
                    continue;
                }

                // The repair time is rounded down to whole seconds; for example, 89.9 becomes 89.
                long secondsLeft = (long)Math.Floor(FormulaService.CalculateRepairingUnitTime(unit.UnitLevelId,
                    unit.HealthPoints, unit.MaxHealthPoints));
                // A repair that is already due adds no notification.
                if (secondsLeft <= 0)
                {
                    continue;
                }

                // The unit's static level entry supplies the name key that is localized for
                // {UNITNAME}.
                IUnitlevelItemNodeVO unitLevel = StaticDataService.GetUnitLevel(unit.UnitLevelId);
                // The title has no replacements; only the message carries the unit name.
                ScheduleLocalNotificationVO localNotification = new ScheduleLocalNotificationVO()
                {
                    Delay = secondsLeft,
                    Title = new TextLocalizeVO()
                    {
                        TextId = "localNotification_unitRepair_title"
                    },
                    Message = new TextLocalizeVO()
                    {
                        TextId = "localNotification_unitRepair_content",
                        Replacements = new Hashtable()
                        {
                            { "{UNITNAME}", Localize.Text(LocalizeUtil.GetUnitNameTextId(unitLevel.Name)) }
                        }
                    }
                };

                // Added inside the loop, so several units under repair give several separate
                // notifications.
                CollectLocalNotifications.LocalNotifications.Add(localNotification);
            }
        }
	}
}
