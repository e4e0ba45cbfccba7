/*
 * Wires the rate-me feature into the StrangeIoC context. Both open-dialog signals are made
 * singletons, and each signal is bound to the command that opens its dialog. Each dialog view gets
 * its mediator. Dispatching OpenRateMeDialogSignal therefore runs OpenRateMeDialogCommand. The
 * first dialog's mediator reaches the feedback dialog by dispatching the shared
 * OpenRateMeFeedbackDialogSignal.
 */
using com.elroria.actionRTS.contexts.main.rateme.controller.commands;
using com.elroria.actionRTS.contexts.main.rateme.view.mediators;
using com.elroria.actionRTS.contexts.main.rateme.view.signals;
using com.elroria.actionRTS.contexts.main.rateme.view.views;
using com.elroria.actionRTS.strangeioc;
using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.main.rateme.config
{
    public class UIRateMeConfig : StrangeConfig
    {
        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            // As singletons, every injection point gets the same signal instance, so a dispatch
            // from a mediator reaches the command bound below.
            injectionBinder.Bind<OpenRateMeDialogSignal>().ToSingleton();
            injectionBinder.Bind<OpenRateMeFeedbackDialogSignal>().ToSingleton();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<OpenRateMeDialogSignal>().To<OpenRateMeDialogCommand>();
            commandBinder.Bind<OpenRateMeFeedbackDialogSignal>().To<OpenRateMeFeedbackDialogCommand>();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            // Each view is paired with the mediator that supplies its button handlers and closes
            // it.
            mediationBinder.Bind<RateMeDialogView>().To<RateMeDialogMediator>();
            mediationBinder.Bind<RateMeFeedbackDialogView>().To<RateMeFeedbackDialogMediator>();
        }
    }
}
