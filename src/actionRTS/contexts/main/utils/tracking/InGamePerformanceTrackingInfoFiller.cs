/*
 * Fills an in-game performance event with time, account, language, device, store, zone and session
 * values, the active scene as a state name, the managed heap size and the player's level, then the
 * ping ids from PINGBuilder. Every value is read when AddTrackingInfo runs, from injected models
 * and services including MarketingUtil, so they must all be injected first. The build version and
 * animation flag are constants rather than measured values.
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
using com.elroria.actionRTS.contexts.main.utils.vos;
using Elroria.Core.Tracking;
using com.elroria.actionRTS.tutorial.controller.services;
using Time = UnityEngine.Time;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.services;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class InGamePerformanceTrackingInfoFiller : ITrackingInfoFiller<InGamePerformance>
	{
        private const string TutorialSuffix = "_tutorial";
        private const string AnimationsOn = "on";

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
        public ILocaleModel LocaleModel { get; set; }

        [Inject]
        public ISessionModel SessionModel { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public ITutorialService TutorialService { get; set; }

        [Inject]
        public MarketingUtil MarketingUtil { get; set; }

        public void AddTrackingInfo(InGamePerformance trackingEvent)
		{
		    trackingEvent.EventId = 94;
			trackingEvent.Date = DateTimeHelper.CurrentTimeInSecondsToInt();
			trackingEvent.AccountId = UserPrefsService.AccountID;
			trackingEvent.Lang = LocaleModel.CurrentLanguageCode;
			trackingEvent.DeviceId = DeviceInfoModel.DeviceCategory;
			trackingEvent.DeviceType = DeviceInfoModel.ProductName;
			trackingEvent.ConnectionType = DeviceInfoModel.ConnectionType.ToString();
			trackingEvent.BuildVersion = BuildVersion;
		    trackingEvent.StoreId = MarketingUtil.StoreId;
            trackingEvent.ZoneId = ServerConfigModel.CurrentServerInstance.ZoneId;
            trackingEvent.SessionId = SessionModel.SessionId;
			// Unscaled seconds since startup as whole milliseconds, truncated by the cast.
			trackingEvent.SessionTime = (int)(Time.unscaledTime * 1000);
            trackingEvent.InGameState = InGameState;
            // Managed heap bytes from the garbage collector, without forcing a collection, divided
            // by 1048576 to whole mebibytes; 52428800 bytes reports 50.
            trackingEvent.MemoryUsage = (int)(System.GC.GetTotalMemory(false) / 1048576L);
            trackingEvent.Animations = AnimationsOn;
			var ownPlayer = GameEntityService.GetOwnPlayer();
		    // Level falls back to 0 when GameEntityService returns no own player.
		    trackingEvent.Level = ownPlayer != null ? ownPlayer.GetCurrentLevel() : 0;		    
			var pingVo = PINGBuilder.CreatePINGVO (PlayerDAO, ServerConfigModel, Environment);
		    trackingEvent.PlayerId = pingVo.PlayerId.ToString();
		    trackingEvent.InstanceId = pingVo.InstanceId;
		    trackingEvent.NetworkId = pingVo.NetworkId;
		    trackingEvent.GameId = pingVo.GameId;
		}

        private string InGameState
        {
            get
            {
                var sceneName = TrackingConstants.GetSceneName(SceneModel.ActiveScene);
                // While the tutorial is not finished the suffix is added, so a scene name X is
                // reported as X_tutorial.
                if (!TutorialService.TutorialFinished())
                {
                    sceneName += TutorialSuffix;
                }
                return sceneName;
            }
        }

        private int BuildVersion
        {
            get
            {
                // TryParse leaves 0 on failure; the literal here parses to 1007000.
                int version = 0;
                int.TryParse("1007000", out version);
                return version;
            }
        }
    }
}
