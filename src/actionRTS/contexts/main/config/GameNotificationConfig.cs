/*
 * Chains four commands onto CollectAbsentLocalNotificationsSignal. They gather local notifications
 * for base constructions, defense constructions, resource productions and unit repairs.
 */
namespace com.elroria.actionRTS.contexts.main.config
{
    using com.elroria.actionRTS.contexts.main.controller.commands;
    using com.elroria.actionRTS.contexts.main.notifications.controller.commands;
    using com.elroria.actionRTS.contexts.main.notifications.controller.signals;
    using com.elroria.actionRTS.strangeioc;
    using strange.extensions.command.api;
    using strange.extensions.injector.api;

    public class GameNotificationConfig : StrangeConfig
    {
        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            // GetBinding extends the signal's binding instead of creating one with Bind.
            // InSequence runs the four commands one after another, in the order listed.
            commandBinder.GetBinding<CollectAbsentLocalNotificationsSignal>().InSequence().To<CollectLocalNotificationsForBaseConstructionsCommand>().To<CollectLocalNotificationsForDefenseConstructionsCommand>().To<CollectLocalNotificationsForResourceProductionsCommand>().To<CollectLocalNotificationsForUnitRepairsCommand>();
        }
    }
}
