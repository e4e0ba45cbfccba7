/*
 * Connects to the game server and, on a first login, runs the full startup sync sequence. The
 * command is retained across the asynchronous connect and released in the callback whatever the
 * status. If the player is logged in and no own player exists yet, a one-shot sequence of startup
 * commands is bound to FirstServerSyncSignal and that signal is dispatched. Failed connections,
 * except an invalid client version, show a reconnect prompt that loads the reset scene.
 */
using com.elroria.dallaBex;
using com.elroria.ggLog;
using com.elroria.Tracking.signals;
using com.elroria.actionRTS.contexts.main.enums;
using com.elroria.actionRTS.contexts.main.view.views;
using com.elroria.actionRTS.ui.signals;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.contexts.main.alliances.controller.commands.network;
using com.elroria.actionRTS.contexts.main.controller.commands.network;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.commands;
using com.elroria.actionRTS.contexts.main.signals;
using com.elroria.actionRTS.nanigans.controller;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    /// <summary>
    /// Once we achieve the connection to our server this command will start the initial server sync
    /// by dispatching the FirstServerSyncSignal. This dispatch will trigger the server commands to fetch
    /// all initial data needed for a full game start.
    /// </summary>
    public class ConnectToServerCommand : Command
    {
        [Inject]
        public IDallaBex DallaBex { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }
        
        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public LoadSceneSignal LoadSceneSignal { get; set; }

        public override void Execute()
        {
            // Retained because the connect result arrives later in ConnectedCallback, which calls
            // Release for every status.
            Retain();
            
            TrackClientFunnelSignal.Dispatch("SERVER_CONNECT");

            // The loading panel may not exist, so each access to it is null-checked.
            if(LoadingPanelView.Instance != null)
            {
                LoadingPanelView.Instance.Text = "generic_loading_status1";
            }
            
            DallaBex.Connect(ConnectedCallback, true);
        }

        private void ConnectedCallback(DallaBexState status)
        {
            if(status == DallaBexState.LoggedIn)
            {
                if(LoadingPanelView.Instance != null)
                {
                    LoadingPanelView.Instance.Text = "generic_loading_status2";
                }

                PlayerEntity ownPlayer = GameEntityService.GetOwnPlayer();
                // If no own player exists yet, nothing has been synced, so the full startup
                // sequence is built. An existing player only produces a warning.
                if(ownPlayer == null)
                {
                    // InSequence runs the commands below in the order listed, and each one waits
                    // until the one before it, if retained, releases. Once drops the binding after
                    // a single dispatch. Because of this order, stale local battles are pruned
                    // before the unsynced PvE and PvP battles are sent again, Tune starts after
                    // the player syncs, and the first scene loads last.
                    ICommandBinding cb = commandBinder.Bind<FirstServerSyncSignal>().InSequence().Once();
                    cb.To<CheckExistingBattlesCommand>();
                    cb.To<FirstSyncPlayerInfoCommand>();
                    cb.To<FirstSyncAllianceServerCommand>();
                    cb.To<GetServerTimeServerCommand>();
                    cb.To<FirstSyncPlayerBaseInfoCommand>();
                    cb.To<FirstSyncPlayerStorageCommand>();
                    cb.To<FirstSyncUnitsInfoCommand>();
                    cb.To<FirstSyncPlayerDefenseInfoCommand>();
                    cb.To<FirstSyncSagaMapInfoCommand>();
                    cb.To<FirstSyncQuestsInfoCommand>();
                    cb.To<FirstSyncMailboxInfoCommand>();
                    cb.To<FirstSyncFinishedServerCommand>();
                    cb.To<TuneInitCommand>();
                    cb.To<NanigansPINGInitCommand>();
                    cb.To<ItemShopServiceInitCommand>();
                    cb.To<HardCurrencyShopServiceInitCommand>();
                    cb.To<FirstSyncExistingPveBattlesCommand>();
                    cb.To<FirstSyncExistingPvpBattlesCommand>();
                        
                    // Check if the player has some retention chest claims left
                    cb.To<GetPvpRetentionChestServerCommand>();

                    cb.To<LoadFirstSceneCommand>(); 

                    // Dispatched only after every command is bound, so the whole sequence runs.
                    injectionBinder.GetInstance<FirstServerSyncSignal>().Dispatch();
                }
                else
                {
                    GGLog.LogWarning("User reconnected, what to do here??", LogMessageType.ServerSync);
                }
            }
            else if(status != DallaBexState.InvalidClientVersion)
            {
                GGLog.LogWarning("Not connected, sorry: " + status, LogMessageType.ServerSync);

                LoadingPanelView loadingPanel = LoadingPanelView.Instance;
                if(loadingPanel != null)
                {
                    loadingPanel.ShowWarning("generic_loading_error1", "generic_button_reconnect", () =>
                    {
                        // The reconnect button reloads from the Reset scene with empty parameters.
                        LoadSceneSignal.Dispatch(SceneEnum.Reset, new Dictionary<string, object>(), false);
                    });
                }
            }

            Release();
        }


    }
}
