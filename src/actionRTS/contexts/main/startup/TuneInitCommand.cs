/*
 * Decides whether Tune tracking runs in this build and, if it does, configures the SDK. Funnel
 * events mark the start and the end whatever the outcome. CheckTuneSetup validates the
 * configuration and settles the debug flag. When it fails, the disable signal is dispatched. When
 * it passes, InitTune configures the SDK and the measure-session signal follows.
 */
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.environment.environments;
using com.elroria.ggLog;
using com.elroria.network.model;
using com.elroria.Tracking.signals;
using com.elroria.tune.signals;
using strange.extensions.command.impl;
using TuneSDK;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.startup {
	public class TuneInitCommand : Command {

		private const string InvalidTuneVariablesWarning = "Tune: Advertiser Id / Conversion Key not set. Tune tracking will be disabled!";
		private const string DebugEnabledWarning = "Tune: Tune debug mode is ENABLED, Tune MAT is running in debug mode!";
		private const string DebugDisabledWarning = "Tune: Debug mode is disabled. Tune tracking will be disabled!";

		[Inject]
		public IEnvironment Environment { get; set; }
		
		[Inject]
		public IPlayerDAO PlayerDAO { get; set; }

		[Inject]
		public IServerConfigurationModel ServerConfigurationModel { get; set; }
		
		[Inject]
		public ITuneConfiguration TuneConfiguration { get; set; }

		[Inject]
		public TuneMeasureSessionSignal TuneMeasureSessionSignal { get; set; }

		[Inject]
		public TuneDisableSignal TuneDisableSignal { get; set; }

		[Inject]
		public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }
		
		public override void Execute() {
			TrackClientFunnelSignal.Dispatch("TUNE_LOAD_START");

			if(!CheckTuneSetup()) {
				TuneDisableSignal.Dispatch();
			}
			else {
				InitTune();
				TuneMeasureSessionSignal.Dispatch();
			}

			TrackClientFunnelSignal.Dispatch("TUNE_LOAD_END");
		}

		/// <summary>
		/// Outcomes: a missing id or key returns false. Debug on in a debug build warns and returns
		/// true. Debug on in a release build is switched off and returns true. Debug off in a debug
		/// build warns and returns false. Debug off in a release build returns true.
		/// </summary>
		private bool CheckTuneSetup() {
			if(string.IsNullOrEmpty(TuneConfiguration.AdvertiserId) || string.IsNullOrEmpty(TuneConfiguration.ConversionKey)) {
				GGLog.Log(LogType.Error, InvalidTuneVariablesWarning, LogMessageType.Tracking);
				return false;
			}

			if(TuneConfiguration.DebugMode) {
				if(Debug.isDebugBuild) {
					GGLog.LogWarning(DebugEnabledWarning, LogMessageType.Tracking);
				}
				else {
					// This changes the shared configuration, so InitTune and any later reader see
					// debug mode as off in release builds.
					TuneConfiguration.DebugMode = false;
				}
			}
			else if(Debug.isDebugBuild) {
				GGLog.LogWarning(DebugDisabledWarning, LogMessageType.Tracking);
				return false;
			}

			return true;
		}

		private void InitTune() {
			Tune.Init(TuneConfiguration.AdvertiserId, TuneConfiguration.ConversionKey);
			Tune.SetPackageName(Application.bundleIdentifier);
			
			// The Tune user id is built from player, server configuration and environment data by
			// PINGBuilder.CreateGNIP.
			string gnipValue = PINGBuilder.CreateGNIP(PlayerDAO, ServerConfigurationModel, Environment);
			Tune.SetUserId(gnipValue);
			
			// Reads the flag after CheckTuneSetup may have cleared it, so release builds pass
			// false to both calls.
			Tune.SetDebugMode(TuneConfiguration.DebugMode);
			Tune.SetDelegate(TuneConfiguration.DebugMode);
			Tune.SetFacebookEventLogging(false, false);
			Tune.AutomateIapEventMeasurement(true);
		}

	}
}
