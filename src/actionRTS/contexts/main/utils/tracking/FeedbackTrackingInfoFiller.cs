/*
 * Fills a feedback event with a fixed event id, ping ids from PINGBuilder, the current zone, the
 * client time in seconds, the locale code and a fixed in-game feedback source.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.assetbundle.locale.model;
using com.elroria.network.model;
using com.elroria.environment.environments;
using com.elroria.Tracking.utils;
using Elroria.Core.Tracking;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class FeedbackTrackingInfoFiller : ITrackingInfoFiller<Elroria.Core.Tracking.Feedback>
	{
        [Inject]
		public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
		public IServerConfigurationModel ServerConfigModel{ get; set; }

        [Inject]
		public IEnvironment Environment { get; set; }

        [Inject]
        public ILocaleModel LocaleModel { get; set; }

        public void AddTrackingInfo(Elroria.Core.Tracking.Feedback trackingEvent)
		{
            // The ping value is built before any field is set because game, player, instance and
            // network ids all come from it; PlayerId is sent as a string.
            var pingVo = PINGBuilder.CreatePINGVO(PlayerDAO, ServerConfigModel, Environment);
		    trackingEvent.EventId = 123;
		    trackingEvent.GameId = pingVo.GameId;
		    trackingEvent.ZoneId = ServerConfigModel.CurrentServerInstance.ZoneId;
		    trackingEvent.PlayerId = pingVo.PlayerId.ToString();
		    trackingEvent.InstanceId = pingVo.InstanceId;
		    trackingEvent.NetworkId = pingVo.NetworkId;
            trackingEvent.Client_timestamp = DateTimeHelper.CurrentTimeInSecondsToInt();
            // Sends LocaleModel.LocaleCode, not the CurrentLanguageCode or CurrentCountryCode
            // values other fillers send.
            trackingEvent.Feedback_source_language_code = LocaleModel.LocaleCode;
            trackingEvent.Feedback_source_id = FeedbackSource.LOH_INGAME;
		}
	}
}
