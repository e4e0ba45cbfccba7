using Elroria.Core.Tracking;

namespace com.elroria.Tracking.controller.commands
{
    /// <summary>
    /// Sends the device information event; every field comes from
    /// UnityDeviceInfoTrackingInfoFiller.
    /// </summary>
    public class TrackUnityDeviceInfoCommand : ATrackingCommand<UnityDeviceInformation>
    {
        protected override void AddPayloadValues(UnityDeviceInformation trackingEvent)
        {
        }
    }
}
