/*
 * Fills a payment shop click event with its fixed event id and mapping version, client time,
 * session id, store, device category and connection type, then copies player, instance, network
 * and game ids from a PINGBuilder ping value and the zone from the current server instance.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.network.model;
using com.elroria.environment.environments;
using com.elroria.Tracking.utils;
using Elroria.Core.Tracking;
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class PaymentShopClickTrackingInfoFiller : ITrackingInfoFiller<GamePaymentshopClick>
	{
        [Inject]
		public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
		public IServerConfigurationModel ServerConfigModel{ get; set; }

        [Inject]
		public IEnvironment Environment { get; set; }

        [Inject]
        public IDeviceInfoModel DeviceInfoModel{ get; set; }

        [Inject] 
        public MarketingUtil MarketingUtil { get; set; }

        [Inject]
        public ISessionModel SessionModel { get; set; }

        public void AddTrackingInfo(GamePaymentshopClick trackingEvent)
		{
		    // Event id and mapping version are fixed per event type; the shop loaded event uses 66
		    // with the same version 2.
		    trackingEvent.EventId = 67;
		    trackingEvent.Event_mapping_version = 2;
		    trackingEvent.Client_timestamp = DateTimeHelper.CurrentTimeInSecondsToInt();
		    trackingEvent.SessionId = SessionModel.SessionId.ToString();
            trackingEvent.StoreId = MarketingUtil.StoreId;
            trackingEvent.DeviceId = DeviceInfoModel.DeviceCategory;
            trackingEvent.ConnectionType = DeviceInfoModel.ConnectionType.ToString();
            // Ping ids are read after the session and device fields; the zone is read from the
            // current server instance, which must be set.
            var pingVo = PINGBuilder.CreatePINGVO(PlayerDAO, ServerConfigModel, Environment);
            trackingEvent.PlayerId = pingVo.PlayerId.ToString();
            trackingEvent.InstanceId = pingVo.InstanceId;
            trackingEvent.NetworkId = pingVo.NetworkId;
            trackingEvent.GameId = pingVo.GameId;
            trackingEvent.ZoneId = ServerConfigModel.CurrentServerInstance.ZoneId;
		}
	}
}
