/*
 * Fills a CheckOut tracking event with fixed event metadata, the session and shop ids, and a
 * client timestamp. The player, instance, network and game ids come from PINGBuilder so that they
 * match the ping identity, and the zone comes from the current server instance. All dependencies
 * arrive by property injection, so they must be set before AddTrackingInfo runs.
 */
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.environment.environments;
using com.elroria.network.model;
using com.elroria.Tracking.utils;
using Elroria.Core.Tracking;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class CheckoutTrackingInfoFiller : ITrackingInfoFiller<CheckOut>
    {
        [Inject]
        public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
        public IServerConfigurationModel ServerConfigModel { get; set; }

        [Inject]
        public IEnvironment Environment { get; set; }

        [Inject]
        public ISessionModel SessionModel { get; set; }

        [Inject]
        public MarketingUtil MarketingUtil { get; set; }

        public void AddTrackingInfo(CheckOut trackingEvent)
        {
            trackingEvent.EventId = 79;
            trackingEvent.Event_mapping_version = 2;
            trackingEvent.SessionId = SessionModel.SessionId.ToString();
            trackingEvent.ShopId = MarketingUtil.ShopId;
            trackingEvent.Client_timestamp = DateTimeHelper.CurrentTimeInSecondsToInt();
            // Microtime is not sub-second here: it holds the same whole-second timestamp as
            // Client_timestamp, written as a string.
            trackingEvent.Microtime = trackingEvent.Client_timestamp.ToString();

            // Built fresh from the injected services, so each event reflects the login and server
            // state at the moment of checkout.
            var pingInfo = PINGBuilder.CreatePINGVO(PlayerDAO, ServerConfigModel, Environment);
            
            trackingEvent.PlayerId = pingInfo.PlayerId.ToString();
            trackingEvent.InstanceId = pingInfo.InstanceId;
            trackingEvent.NetworkId = pingInfo.NetworkId;
            trackingEvent.GameId = pingInfo.GameId;
            trackingEvent.ZoneId = ServerConfigModel.CurrentServerInstance.ZoneId;
        }
    }
}
