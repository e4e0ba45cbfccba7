/*
 * Fills a client funnel tracking event with fixed event ids, device, locale, session and account
 * values, then the player, instance, network and game ids from a ping value built by PINGBuilder.
 * All inputs come from injected models and services, which must be set before AddTrackingInfo
 * runs. A zero instance id is replaced by a placeholder unless the build is a release build on
 * Live or PreClient.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.assetbundle.locale.model;
using com.elroria.network.model;
using com.elroria.environment.environments;
using com.elroria.Tracking.config;
using com.elroria.Tracking.utils;
using UnityEngine;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.contexts.main.utils.vos;
using Time = UnityEngine.Time;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class ClientFunnelTrackingInfoFiller : ITrackingInfoFiller<Elroria.Core.Tracking.ClientFunnel>
    {
        /// <summary>
        /// Placeholder instance id, written when the ping value reports instance 0 and the build is
        /// not a release build for Live or PreClient.
        /// </summary>
        private const int FakeDevInstance = 999;

        [Inject]
		public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
		public IServerConfigurationModel ServerConfigModel{ get; set; }

        [Inject]
		public IEnvironment Environment { get; set; }

        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public IDeviceInfoModel DeviceInfoModel { get; set; }

        [Inject]
        public ILocaleModel LocaleModel { get; set; }

        [Inject]
        public ISessionModel SessionModel { get; set; }

		public void AddTrackingInfo(Elroria.Core.Tracking.ClientFunnel trackingEvent)
		{
		    trackingEvent.EventId = 142;
		    trackingEvent.Event_mapping_version = 1;
            trackingEvent.Client_timestamp = DateTimeHelper.CurrentTimeInSecondsToInt();
            trackingEvent.Account_hash = UserPrefsService.AccountID;
            trackingEvent.Device_language_code = LocaleModel.CurrentCountryCode;
            trackingEvent.Client_language_code = LocaleModel.CurrentLanguageCode;
            trackingEvent.Connection_type_name = DeviceInfoModel.ConnectionType.ToString();
            trackingEvent.Device_id = DeviceInfoModel.DeviceCategory;
		    trackingEvent.Platform_id = DeviceInfoModel.PlatformType;
		    trackingEvent.Client_version = "1.7.0";
		    // Unscaled seconds since startup as whole milliseconds, so changes to timeScale do not
		    // affect it; 12.3456 s gives 12345.
		    trackingEvent.Session_length_ms = (int) (Time.unscaledTime * 1000);
            trackingEvent.Session_type_name = SessionName;
            trackingEvent.Session_count = SessionModel.SessionId;
            trackingEvent.Gamestate_count_session = StaticSessionModel.GameStateCount;

            // Ping ids are copied after the session fields; ZoneId instead comes straight from the
            // current server instance, which must not be null.
            var pingVo = PINGBuilder.CreatePINGVO(PlayerDAO, ServerConfigModel, Environment);
		    trackingEvent.PlayerId = pingVo.PlayerId.ToString();
		    trackingEvent.InstanceId = pingVo.InstanceId;
		    trackingEvent.NetworkId = pingVo.NetworkId;
		    trackingEvent.GameId = pingVo.GameId;
		    trackingEvent.ZoneId = ServerConfigModel.CurrentServerInstance.ZoneId;

            // Only a zero instance id is replaced. Debug builds always get the placeholder;
            // release builds keep 0 only on Live or PreClient, so a release PreClient build sends
            // 0 while a release build on any other environment type sends 999.
            if (pingVo.InstanceId == 0)
            {
                if (Debug.isDebugBuild)
                {
                    trackingEvent.InstanceId = FakeDevInstance;
                }
                else if (Environment.Type != com.elroria.environment.environments.enums.EnvironmentType.Live 
                    && Environment.Type != com.elroria.environment.environments.enums.EnvironmentType.PreClient)
                {
                    trackingEvent.InstanceId = FakeDevInstance;
                }
            }
		}

        private string SessionName
        {
            get
            {
                // First session wins over first session after update when both flags are set;
                // otherwise the regular session name is returned.
                if (SessionModel.IsFirstSession)
                {
                    return "FIRST_SESSION";
                } 
                if (StaticSessionModel.IsFirstSessionAfterUpdate)
                {
                    return "FIRST_SESSION_AFTER_UPDATE";
                }
                return "REGULAR_SESSION";
            }
        }

    }
}
