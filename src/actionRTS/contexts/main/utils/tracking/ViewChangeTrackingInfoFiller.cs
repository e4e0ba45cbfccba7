/*
 * Fills a view change event with old and new scene names and the elapsed loading time from
 * ViewChangeTrackingModel, the client time, and the player id, game id and zone. Of the ping ids
 * it copies only player and game.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.utils.helpers;
using com.elroria.network.model;
using com.elroria.environment.environments;
using com.elroria.Tracking.models;
using com.elroria.Tracking.utils;
using ElroRia.Alpha_assault.Tracking;
using UnityEngine;
using Time = UnityEngine.Time;

namespace com.elroria.actionRTS.contexts.main.utils.tracking
{
    public class ViewChangeTrackingInfoFiller : ITrackingInfoFiller<ViewChange>
	{
        [Inject]
		public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
		public IServerConfigurationModel ServerConfigModel{ get; set; }

        [Inject]
		public IEnvironment Environment { get; set; }

        [Inject]
	    public IViewChangeTrackingModel ViewChangeTrackingModel { get; set; }

        public void AddTrackingInfo(ViewChange trackingEvent)
		{
            trackingEvent.EventId = 114;
			trackingEvent.Game_map_name = ViewChangeTrackingModel.OldScene;
			trackingEvent.Game_view_name = ViewChangeTrackingModel.NewScene;
			// Loading time is the seconds between the model's start timestamp and
			// Time.realtimeSinceStartup, rounded to milliseconds; 10.5 minus 8.25 gives 2250.
			trackingEvent.Loadingtime = Mathf.RoundToInt((Time.realtimeSinceStartup - ViewChangeTrackingModel.LoadingStartTimestamp) * 1000);
			trackingEvent.Timestamp = DateTimeHelper.CurrentTimeInSecondsToInt();

			var pingVo = PINGBuilder.CreatePINGVO(PlayerDAO, ServerConfigModel, Environment);
			trackingEvent.PlayerId = pingVo.PlayerId;
			trackingEvent.GameId = pingVo.GameId;
			trackingEvent.ZoneId = ServerConfigModel.CurrentServerInstance.ZoneId;
		}
	}
}
