/*
 * Handles the app moving to and from the background, choosing the path from the injected IsPausing
 * flag. Going to the background tracks a funnel step and drops the DallaBex connection unless a
 * payment, a Google Game Services sign-in or the achievements UI is in progress. Coming back
 * tracks a funnel step and then either returns early or dispatches a full reset through
 * LoadSceneSignal. The three in-progress flags are read on both paths, so a flow that keeps the
 * connection open on pause is also what lets resume skip the reload. The achievements flag is the
 * only one cleared here.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands
{
    using System.Collections.Generic;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.enums;
    using com.elroria.actionRTS.contexts.main.model;
    using com.elroria.actionRTS.contexts.main.services;
    using com.elroria.actionRTS.contexts.main.signals;
    using com.elroria.externalLogging.vos;
    using com.elroria.dallaBex;
    using com.elroria.ggLog;
    using com.elroria.Tracking.signals;
    using strange.extensions.command.impl;

    public class ApplicationPausedCommand : Command
    {
        /// <summary>
        /// True when the app goes to the background, false when it returns; Execute branches on
        /// nothing else.
        /// </summary>
        [Inject]
        public bool IsPausing { get; set; }

        [Inject]
        public IHardCurrencyShopService HardCurrencyShopService { get; set; }

        [Inject]
        public ISceneModel SceneModel { get; set; }

        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        [Inject]
        public IDallaBex DallaBex { get; set; }

        [Inject]
        public IGoogleGameServicesService GoogleGameServicesService { set; get; }

        public override void Execute()
        {
            if (this.IsPausing)
            {
                this.OnApplicationPaused();
            }
            else
            {
                this.OnApplicationResumed();
            }
        }

        private void OnApplicationPaused()
        {
            this.TrackClientFunnelSignal.Dispatch("APP_GOES_BACKGROUND");

            // Any of these flows can take the app to the background briefly; keeping the
            // connection lets the resume path below find it still connected and skip the reset.
            if (!this.HardCurrencyShopService.IsPaymentInProgress && !this.GoogleGameServicesService.IsPlayerAuthenticationInProgress && !this.GoogleGameServicesService.IsAchievementsUIDisplayInProgress)
            {
                // Logged only when a live connection is dropped; Disconnect runs in both cases.
                if (this.DallaBex.IsConnected())
                {
                    GGLog.LogToSplunk(new ExtLogVO("3000", "3007", "Client Disconnected, App In Background"));
                }

                this.DallaBex.Disconnect();
            }
        }

        private void OnApplicationResumed()
        {
            this.TrackClientFunnelSignal.Dispatch("APP_GOES_FOREGROUND");

            // we shouldn't do anything in this scene (no reconnection needed in any case)
            bool isGameplayScene = this.SceneModel.ActiveScene == SceneEnum.Gameplay;

            // check if player is in combat - skip reconnection if true
            if (isGameplayScene)
            {
                // Checked before the connection, so the gameplay scene never reloads, even when
                // disconnected.
                GGLog.Log("Application came to foreground: No reload! (Combat in progress)", LogMessageType.Device);
                return;
            }

            // The in-progress flags matter only while connected; once the connection is gone,
            // resume falls through to the reset whatever the flags say.
            if (this.DallaBex.IsConnected())
            {
                // check if payment is in progress - skip reconnection if true
                if (this.HardCurrencyShopService.IsPaymentInProgress)
                {
                    GGLog.Log("Application came to foreground: No reload! (Payment in progress)", LogMessageType.Payment);
                    return;
                }

                // check if Google Game Service authentication is in progress - skip reconnection if true
                if (this.GoogleGameServicesService.IsPlayerAuthenticationInProgress)
                {
                    GGLog.Log("Application came to foreground: No reload! (Google Game Service Authentication in progress)", LogMessageType.GoogleGameService);
                    return;
                }

                // check if Google Game Service achievements UI display is in progress -> skip reconnection if true (onResume will be called by Google Game Services UI and reset flag)
                if (this.GoogleGameServicesService.IsAchievementsUIDisplayInProgress)
                {
                    // Cleared so the next pause disconnects normally instead of treating the UI as
                    // still open.
                    this.GoogleGameServicesService.IsAchievementsUIDisplayInProgress = false;

                    GGLog.Log("Application came to foreground: No reload! (Google Game Service Achievements UI Display in progress)", LogMessageType.GoogleGameService);
                    return;
                }
            }

            // Reached when disconnected, or when connected with none of the three flows in
            // progress.
            GGLog.LogWarning("Application came to foreground: Doing a full reload!", LogMessageType.Device);

            // reload game
            this.LoadSceneSignal.Dispatch(SceneEnum.Reset, new Dictionary<string, object>(), true);
        }
    }
}
