/*
 * Sets up analytics tracking: a view change tracking model, nine ITrackingInfoFiller
 * implementations, a MarketingUtil, ten tracking signals and two tracking views. Every binding in
 * SetupBindings is a cross-context singleton, so all contexts share one filler per payload type
 * and one instance of each signal. Nine Track signals each start one command, while
 * InitPlayTimeTrackingSignal has none here. The FPS and play time views get mediators when they
 * register.
 */
using com.elroria.actionRTS.commons.ui.view.mediators;
using com.elroria.actionRTS.commons.ui.view.views;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.contexts.main.utils.tracking;
using com.elroria.actionRTS.strangeioc;
using com.elroria.actionRTS.tracking.controller;
using com.elroria.actionRTS.tracking.signals;
using com.elroria.Tracking.controller.commands;
using com.elroria.Tracking.models;
using com.elroria.Tracking.models.impl;
using com.elroria.Tracking.signals;
using com.elroria.Tracking.utils;

using Elroria.Core.Tracking;

using ElroRia.Alpha_assault.Tracking;

using strange.extensions.command.api;
using strange.extensions.injector.api;
using strange.extensions.mediation.api;

namespace com.elroria.actionRTS.contexts.main.config
{
    public class TrackingConfig : StrangeConfig
    {
        public TrackingConfig()
        { }

        protected override void SetupBindings(IInjectionBinder injectionBinder)
        {
            base.SetupBindings(injectionBinder);

            injectionBinder.Bind<IViewChangeTrackingModel>().To<ViewChangeTrackingModel>().ToSingleton().CrossContext();

            // Each filler is keyed by a closed generic interface, so
            // ITrackingInfoFiller<ClientFunnel> and ITrackingInfoFiller<ViewChange> are separate
            // bindings. Injecting one returns the filler for that exact type argument, and a
            // payload type not listed here has no filler binding in this config.
            injectionBinder.Bind<ITrackingInfoFiller<ClientFunnel>>().To<ClientFunnelTrackingInfoFiller>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITrackingInfoFiller<InGamePerformance>>().To<InGamePerformanceTrackingInfoFiller>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITrackingInfoFiller<ViewChange>>().To<ViewChangeTrackingInfoFiller>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITrackingInfoFiller<UnityDeviceInformation>>().To<UnityDeviceInfoTrackingInfoFiller>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITrackingInfoFiller<ShopLoaded>>().To<ShopLoadedTrackingInfoFiller>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITrackingInfoFiller<GamePaymentshopClick>>().To<PaymentShopClickTrackingInfoFiller>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITrackingInfoFiller<CheckOut>>().To<CheckoutTrackingInfoFiller>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITrackingInfoFiller<Feedback>>().To<FeedbackTrackingInfoFiller>().ToSingleton().CrossContext();
            injectionBinder.Bind<ITrackingInfoFiller<DialogTracking>>().To<DialogTrackingInfoFiller>().ToSingleton().CrossContext();

            // MarketingUtil is bound to itself, so code injects the concrete class and gets one
            // shared instance.
            injectionBinder.Bind<MarketingUtil>().ToSingleton().CrossContext();

            injectionBinder.Bind<TrackClientFunnelSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TrackUnityDeviceInfoSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TrackFPSSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TrackFeedbackSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TrackViewChangeSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TrackDialogSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TrackShopLoadedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TrackPaymentShopClickSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<TrackCheckoutSignal>().ToSingleton().CrossContext();

            // This is a shared singleton with no command binding in this config, so dispatching it
            // only reaches listeners added to that instance.
            injectionBinder.Bind<InitPlayTimeTrackingSignal>().ToSingleton().CrossContext();
        }

        protected override void SetupCommandBindings(ICommandBinder commandBinder)
        {
            base.SetupCommandBindings(commandBinder);

            // The signals above are cross-context singletons, so a dispatch of one of them from
            // any context reaches the same instance and runs the command bound here.
            commandBinder.Bind<TrackClientFunnelSignal>().To<TrackClientFunnelCommand>();
            commandBinder.Bind<TrackFPSSignal>().To<TrackFPSCommand>();
            commandBinder.Bind<TrackFeedbackSignal>().To<TrackFeedbackCommand>();
            commandBinder.Bind<TrackViewChangeSignal>().To<TrackViewChangeCommand>();
            commandBinder.Bind<TrackUnityDeviceInfoSignal>().To<TrackUnityDeviceInfoCommand>();
            commandBinder.Bind<TrackShopLoadedSignal>().To<TrackShopLoadedCommand>();
            commandBinder.Bind<TrackPaymentShopClickSignal>().To<TrackPaymentShopClickCommand>();
            commandBinder.Bind<TrackCheckoutSignal>().To<TrackCheckoutCommand>();
            commandBinder.Bind<TrackDialogSignal>().To<TrackDialogCommand>();
        }

        protected override void SetupMediatorBindings(IMediationBinder mediationBinder)
        {
            base.SetupMediatorBindings(mediationBinder);

            // When a PlayTimeTrackingView or FPSTrackingView registers with the context,
            // StrangeIoC creates the matching mediator for that view instance.
            mediationBinder.Bind<PlayTimeTrackingView>().To<PlayTimeTrackingMediator>();
            mediationBinder.Bind<FPSTrackingView>().To<FPSTrackingMediator>();
        }
    }
}
