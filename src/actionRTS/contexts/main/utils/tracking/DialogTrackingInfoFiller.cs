/*
 * Stamps a dialog tracking event with its fixed event id, the ping ids from PINGBuilder, the
 * current server zone and the client time in seconds; the dialog name fields are set by
 * TrackDialogCommand.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.network.model;
using com.elroria.environment.environments;
using com.elroria.Tracking.utils;
using ElroRia.Alpha_assault.Tracking;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class DialogTrackingInfoFiller : ITrackingInfoFiller<DialogTracking>
	{
        [Inject]
		public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
		public IServerConfigurationModel ServerConfigModel{ get; set; }

        [Inject]
		public IEnvironment Environment { get; set; }

        public void AddTrackingInfo(DialogTracking trackingEvent)
        {
            trackingEvent.EventId = 960;
            var pingVo = PINGBuilder.CreatePINGVO(PlayerDAO, ServerConfigModel, Environment);
            // PlayerId is assigned as the integer itself here, unlike the fillers that call
            // ToString.
            trackingEvent.PlayerId = pingVo.PlayerId;
            trackingEvent.InstanceId = pingVo.InstanceId;
            trackingEvent.NetworkId = pingVo.NetworkId;
            trackingEvent.GameId = pingVo.GameId;
            trackingEvent.ZoneId = ServerConfigModel.CurrentServerInstance.ZoneId;
            trackingEvent.Client_timestamp = DateTimeHelper.CurrentTimeInSecondsToInt();
        }
	}
}
