/*
 * Fills a shop loaded event with fixed ids, client time, session, shop and store types from
 * MarketingUtil, device values and a microtime string, then the ping ids and zone. Fields are set
 * in sequence, and Microtime depends on Client_timestamp having been set earlier in the same call.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.network.model;
using com.elroria.environment.environments;
using com.elroria.Tracking.utils;
using Elroria.Core.Tracking;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class ShopLoadedTrackingInfoFiller : ITrackingInfoFiller<ShopLoaded>
    {
        [Inject]
        public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
        public IServerConfigurationModel ServerConfigModel { get; set; }

        [Inject]
        public IEnvironment Environment { get; set; }

        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public IDeviceInfoModel DeviceInfoModel { get; set; }

        [Inject] 
        public MarketingUtil MarketingUtil { get; set; }

        [Inject]
        public ISessionModel SessionModel { get; set; }

        public void AddTrackingInfo(ShopLoaded trackingEvent)
        {
            trackingEvent.EventId = 66;
            trackingEvent.Event_mapping_version = 2;
            trackingEvent.Client_timestamp = DateTimeHelper.CurrentTimeInSecondsToInt();
            trackingEvent.SessionId = SessionModel.SessionId.ToString();
            trackingEvent.ShopId = MarketingUtil.ShopId;
            trackingEvent.StoreId = MarketingUtil.StoreId;
            trackingEvent.DeviceId = DeviceInfoModel.DeviceCategory;
            trackingEvent.ConnectionType = DeviceInfoModel.ConnectionType.ToString();
            // Microtime is the already stored client timestamp in string form, so it must stay
            // after that assignment; a timestamp of 12345 gives "12345".
            trackingEvent.Microtime = trackingEvent.Client_timestamp.ToString();
            // Ping ids come last; ZoneId reads the current server instance directly, which must
            // not be null.
            var pingVo = PINGBuilder.CreatePINGVO(PlayerDAO, ServerConfigModel, Environment);
            trackingEvent.PlayerId = pingVo.PlayerId.ToString();
            trackingEvent.InstanceId = pingVo.InstanceId;
            trackingEvent.NetworkId = pingVo.NetworkId;
            trackingEvent.GameId = pingVo.GameId;
            trackingEvent.ZoneId = ServerConfigModel.CurrentServerInstance.ZoneId;
        }
	}
}
