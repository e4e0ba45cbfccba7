/*
 * Registers the popover wiring with StrangeIoC. Both popover signals are bound as singletons, so
 * every injection gets the same instance, and dispatching ShowPopoverSignal runs
 * ShowPopoverCommand. The panel and trigger views each get their own mediator attached.
 */
using com.elroria.actionRTS.contexts.main.popovers.controller.commands;
using com.elroria.actionRTS.contexts.main.popovers.controller.signals;
using com.elroria.actionRTS.contexts.main.popovers.view.mediators;
using com.elroria.actionRTS.contexts.main.popovers.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.main.popovers.config
{
    public class UIPopoverConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            injectionBinder.Bind<ShowPopoverSignal>().ToSingleton();
            injectionBinder.Bind<PopoverTriggeredSignal>().ToSingleton();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            // In this config only ShowPopoverSignal is bound to a command; PopoverTriggeredSignal
            // is bound for injection alone.
            commandBinder.Bind<ShowPopoverSignal>().To<ShowPopoverCommand>();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            mediationBinder.Bind<PopoverPanelView>().To<PopoverPanelMediator>();
            mediationBinder.Bind<PopoverTriggerView>().To<PopoverTriggerMediator>();
        }
    }
}
