/*
 * Binds the tracking service obtained from Modularity into the injector across contexts and, on
 * the first load only, dispatches the CLIENT_START funnel event and the device-info tracking
 * signal. Binding happens first, before the pre-connect signals are sent.
 */
using Core.Modularity;
using com.elroria.Tracking.signals;
using com.elroria.actionRTS.contexts.main.model;
using strange.extensions.command.impl;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.startup.commands.core
{
    public class TrackingServiceInitCommand : Command
    {
        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        [Inject]
        public TrackUnityDeviceInfoSignal TrackUnityDeviceInfoSignal { get; set; }
        
        public override void Execute()
        {
            BindTrackingService ();

            // Limiting this to the first load keeps CLIENT_START and the device info from being
            // sent again when the context is reloaded.
            if (StaticSessionModel.IsLoadedForTheFirstTime)
            {
                SendPreConnectTrackings();
            }
        }

        private void BindTrackingService()
        {
            ITrackingService track = Modularity.GetService<ITrackingService>();
            // A null service is logged as an error, but execution still continues to the binding
            // below.
            if (track == null)
            {
                GGLog.LogError("Could not initialize Tracking Module: ITrackingService not initialized!", LogMessageType.Tracking);
            }
            injectionBinder.Bind<ITrackingService>().To(track).CrossContext();
        }

        private void SendPreConnectTrackings()
        {
            TrackClientFunnelSignal.Dispatch ("CLIENT_START");
            TrackUnityDeviceInfoSignal.Dispatch ();
        }
    }
}
