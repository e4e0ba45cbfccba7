/*
 * Wires private offer chests: a shared IPrivateOfferChestsService, three cross-context signals,
 * two signal-to-command maps and a view-to-mediator map for the chest dialog. StrangeIoC uses the
 * mediator binding when a view registers, so the dialog's mediator is created only once a
 * PrivateOfferChestDialogView registers with the context. PrivateOfferChestEventSignal gets no
 * command in this config.
 */
using com.elroria.actionRTS.privateofferchest.view;
using com.elroria.actionRTS.privateoffers.controller.commands;
using com.elroria.actionRTS.privateoffers.controller.commands.services;
using com.elroria.actionRTS.privateoffers.signals;
using com.elroria.actionRTS.strangeioc;

using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class PrivateOfferChestsConfig : StrangeConfig
    {
        public PrivateOfferChestsConfig()
        { }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<IPrivateOfferChestsService>().To<PrivateOfferChestsService>().ToSingleton().CrossContext();
            injectionBinder.Bind<PrivateOfferChestEventSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CheckPrivateOfferChestSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OpenPrivateOfferChestDialogSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<OpenPrivateOfferChestDialogSignal>().To<OpenPrivateOfferChestDialogCommand>();
            commandBinder.Bind<CheckPrivateOfferChestSignal>().To<CheckPrivateOfferChestCommand>();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);

            // Each PrivateOfferChestDialogView that registers gets its own
            // PrivateOfferChestDialogMediator; the mediator is not a singleton.
            mediationBinder.Bind<PrivateOfferChestDialogView>().To<PrivateOfferChestDialogMediator>();
        }
    }
}
