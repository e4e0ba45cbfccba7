/*
 * Binds the hard currency purchase pieces: a package parser, the shop service, the purchase and
 * package-list signals and a PaymentProcessModel. Only BuyHardCurrencyPackageSignal triggers a
 * command. The two Confirm signals are shared singletons with no command in this config.
 */
using com.elroria.actionRTS.contexts.main.controller.commands;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.models;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.strangeioc;

using strange.extensions.command.api;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class PaymentConfig : StrangeConfig
    {
        public PaymentConfig()
        { }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<HardCurrencyPackageParser>().ToSingleton().CrossContext();
            injectionBinder.Bind<BuyHardCurrencyPackageSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<BuyHardCurrencyPackageConfirmSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GetPaymentPackageListConfirmSignal>().ToSingleton().CrossContext();
            // This binding has no CrossContext, so the model's single instance lives only in the
            // context that applies this config, and other contexts cannot inject that same
            // instance.
            injectionBinder.Bind<PaymentProcessModel>().ToSingleton();
            injectionBinder.Bind<IHardCurrencyShopService>().To<HardCurrencyShopService>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            commandBinder.Bind<BuyHardCurrencyPackageSignal>().To<BuyHardCurrencyPackageCommand>();
        }
    }
}
