/*
 * First-sync commands each send one parameterless request of a fixed server command type through
 * ActionSyncServerCommand. Each turns its response into client entities and service state: the
 * player, the base with its buildings, units, item storage, defense layout, saga map stars and
 * quests. The player sync needs stored login info, and the base, unit, storage and saga map syncs
 * refuse to run until GetOwnPlayer returns a player, so player info must come first. The remaining
 * commands initialize the shop, loading-tip, Google and payment services; the payment one may keep
 * its command open until an async callback.
 */
using System;
using System.Collections.Generic;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using UnityEngine;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.entities;
using com.elroria.gameEntity.model;
using com.elroria.ggLog;
using com.elroria.Tracking.signals;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Defense;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Quest;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Unit;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Defense;
using Gen.Com.Elroria.Rts.Commands.Requests.Quest;
using Gen.Com.Elroria.Rts.Commands.Requests.Sagamap;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using Gen.Com.Elroria.Rts.Entities;
using Gen.Com.Elroria.Rts.Entities.Base;
using Gen.Com.Elroria.Rts.Entities.Player;
using Gen.Com.Elroria.Rts.Entities.Sagamap;
using Gen.Com.Elroria.Rts.Entities.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using Core.Payment;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
    /// <summary>
    /// Loads the own player entity from the player-info response; it runs only when the player DAO
    /// holds login info.
    /// </summary>
    public class FirstSyncPlayerInfoCommand :
        ActionSyncServerCommand<RequestPlayerInfoNetwork, ResponsePlayerInfoNetwork>
    {
        /// <summary>
        /// PlayerPrefs flag that stays 0 until the first successful player sync on this device,
        /// then is set to 1.
        /// </summary>
        private const string KeyFirstSync = "KEY_FIRST_SYNC";

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public IPlayerDAO PlayerDao { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.PlayerInfo;
        }

        /// <summary>
        /// The request objects here are sent as freshly constructed, with no fields set; the
        /// command type alone selects what the server returns.
        /// </summary>
        protected override RequestPlayerInfoNetwork ServerRequestParams()
        {
            return new RequestPlayerInfoNetwork();
        }

        protected override bool ValidateAction()
        {
            return PlayerDao.GetPlayerLoginInfo() != null;
        }

        protected override void OnSuccessfulResponse(ResponsePlayerInfoNetwork message)
        {
            DataIPlayerEntityViewNetwork playerEntityView = message.PlayerEntity;
            DataEntityUpdateNetwork playerEntityUpdate = message.PlayerInventoryAndBuffs;
            // The player is built from the view plus its inventory and buffs update; later syncs
            // check for this player through GetOwnPlayer.
            PlayerEntity playerEntity = GameEntityService.CreatePlayer(playerEntityView, playerEntityUpdate, true);

            // Only on the first sync is the player's current level saved as the last seen
            // level-up; later runs leave the stored value alone because the flag persists in
            // PlayerPrefs.
            var isFirstSync = PlayerPrefs.GetInt(KeyFirstSync, 0) == 0;
            if (isFirstSync)
            {
                PlayerDao.SaveLastSeenLevelUp(playerEntity.GetCurrentLevel());
                PlayerPrefs.SetInt(KeyFirstSync, 1);
            }
            TrackClientFunnelSignal.Dispatch("RECEIVED_PLAYER_INFO");
        }
    }

    /// <summary>
    /// Creates the player base entity and its buildings, then hands the support tool level ids to
    /// the support tool service.
    /// </summary>
    public class FirstSyncPlayerBaseInfoCommand :
        ActionSyncServerCommand<RequestPlayerBaseInfoNetwork, ResponsePlayerBaseInfoNetwork>
    {
        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public ISupportToolService SupportToolService { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }
        
        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.PlayerBaseInfo;
        }

        protected override RequestPlayerBaseInfoNetwork ServerRequestParams()
        {
            return new RequestPlayerBaseInfoNetwork();
        }

        protected override bool ValidateAction()
        {
            // Requires the own player, so this sync must run after the player-info sync.
            return GameEntityService.GetOwnPlayer() != null;
        }

        protected override void OnSuccessfulResponse(ResponsePlayerBaseInfoNetwork message)
        {
            DataIPlayerBaseEntityViewNetwork playerBaseEntityView = message.PlayerBaseEntity;
            DataEntityUpdateNetwork playerBaseEntityUpdate = message.PlayerBaseInventoryAndBuffs;
            GameEntityService.CreatePlayerBase(playerBaseEntityView, playerBaseEntityUpdate);

            List<DataIBaseBuildingViewNetwork> buildingViewList = message.Buildings;
            List<DataEntityUpdateNetwork> buildingEntityUpdates = message.BuildingInventoriesAndBuffs;

            Dictionary<DataBuffEntityTokenNetwork, DataEntityUpdateNetwork> buildingUpdateMapping =
                new Dictionary<DataBuffEntityTokenNetwork, DataEntityUpdateNetwork>();

            // Builds a token-to-update lookup, skipping updates whose element id is -1;
            // Dictionary.Add throws if two of the remaining updates share a token.
            for (int i = 0; i < buildingEntityUpdates.Count; i++)
            {
                var update = buildingEntityUpdates[i];
                if (update.EntityToken.ElementId != -1)
                {
                    buildingUpdateMapping.Add(update.EntityToken, update);
                }
            }

            for (int i = 0; i < buildingViewList.Count; i++)
            {
                DataIBaseBuildingViewNetwork buildingView = buildingViewList[i];
                DataEntityUpdateNetwork buildingEntityUpdate;
                // A building is created only when an update with its buff system token exists;
                // buildings without one are skipped with no error.
                bool updated = buildingUpdateMapping.TryGetValue(buildingView.BuffSystemToken, out buildingEntityUpdate);
                if (updated)
                {
                    GameEntityService.CreatePlayerBaseBuilding(buildingView, buildingEntityUpdate);
                }
            }

            // Support tool level ids come from the base entity view, not from the entity updates.
            SupportToolService.Init(message.PlayerBaseEntity.SupportToolLevelIds);
            TrackClientFunnelSignal.Dispatch("RECEIVED_PLAYER_BASE_INFO");
        }
    }

    /// <summary>
    /// Creates unit entities from the units response and seeds each unit's last seen level-up when
    /// none is stored. It then syncs the base service model for the player and the player's base.
    /// </summary>
    public class FirstSyncUnitsInfoCommand :
        ActionSyncServerCommand<RequestUnitsInfoNetwork, ResponseUnitsInfoNetwork>
    {
        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IUnitDAO UnitDao { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }

        protected override RequestUnitsInfoNetwork ServerRequestParams()
        {
            return new RequestUnitsInfoNetwork();
        }

        protected override bool ValidateAction()
        {
            return GameEntityService.GetOwnPlayer() != null;
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.UnitsInfo;
        }

        protected override void OnSuccessfulResponse(ResponseUnitsInfoNetwork message)
        {
            List<DataIUnitEntityViewNetwork> unitViewList = message.UnitEntities;
            List<DataEntityUpdateNetwork> unitEntityUpdates = message.UnitInventoriesAndBuffs;

            Dictionary<DataBuffEntityTokenNetwork, DataEntityUpdateNetwork> unitUpdateMapping =
                new Dictionary<DataBuffEntityTokenNetwork, DataEntityUpdateNetwork>();

            // Unlike the building lookup, no token is filtered here, so every update needs a
            // distinct token or Add throws.
            for (int i = 0; i < unitEntityUpdates.Count; i++)
            {
                var update = unitEntityUpdates[i];
                unitUpdateMapping.Add(update.EntityToken, update);
            }

            for (int i = 0; i < unitViewList.Count; i++)
            {
                DataIUnitEntityViewNetwork unitView = unitViewList[i];
                DataEntityUpdateNetwork unitEntityUpdate;
                bool updated = unitUpdateMapping.TryGetValue(unitView.BuffSystemToken, out unitEntityUpdate);
                if (updated)
                {
                    UnitEntity unit = GameEntityService.CreateUnit(unitView, unitEntityUpdate);

                    // A stored value below 1 means no level-up was recorded; for example, a unit
                    // reading 0 whose balancing level resolves to level 3 gets 3 saved.
                    if (UnitDao.GetLastSeenLevelUp(unit) < 1)
                    {
                        // The level comes from balancing data through the unit's BalancingLevelID,
                        // not from the server view.
                        int currentLevel = StaticDataService.GetUnitLevel(unit.BalancingLevelID).Level;
                        UnitDao.SaveLastSeenUnitLevelUp(unit, currentLevel);
                    }
                }
            }

            // Runs once after the loop, when every unit from this response has been created.
            PlayerEntity player = GameEntityService.GetOwnPlayer();
            PlayerBaseEntity playerBase = player.PlayerBase;

            PlayerBaseService.SyncModelForEntities(player, playerBase);
            TrackClientFunnelSignal.Dispatch("RECEIVED_UNITS_INFO");
        }
    }

    /// <summary>
    /// Creates the player's item storage from the storage view and its matching entity update.
    /// </summary>
    public class FirstSyncPlayerStorageCommand :
        ActionSyncServerCommand<RequestItemStorageInfoNetwork, ResponseItemStorageInfoNetwork>
    {
        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.ItemStorageInfo;
        }

        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy
        {
            // ItemStorage has circular dependencies with player/items
            get { return EntityUpdatesHandlingStrategy.PostProcess; }
        }

        protected override RequestItemStorageInfoNetwork ServerRequestParams()
        {
            return new RequestItemStorageInfoNetwork();
        }

        protected override bool ValidateAction()
        {
            return GameEntityService.GetOwnPlayer() != null;
        }

        protected override void OnSuccessfulResponse(ResponseItemStorageInfoNetwork message)
        {
            DataIItemStorageViewNetwork itemStorageEntityView = message.ItemStorage;
            DataEntityUpdateNetwork itemStorageEntityUpdate = GetItemStorageEntityUpdates(message);
            GameEntityService.CreatePlayerStorage(itemStorageEntityView, itemStorageEntityUpdate);
            TrackClientFunnelSignal.Dispatch("RECEIVED_STORAGE_INFO");
        }

        /// <summary>
        /// Linear search that returns the first update whose token type is ITEM_STORAGE; if none
        /// matches, null is passed on to CreatePlayerStorage.
        /// </summary>
        private static DataEntityUpdateNetwork GetItemStorageEntityUpdates(ResponseItemStorageInfoNetwork message)
        {
            for (int i = 0; i < message.EntityUpdates.Count; i++)
            {
                DataEntityUpdateNetwork update = message.EntityUpdates[i];
                if (update.EntityToken.Type.Value == DataEntityTypeNetwork.DataEntityTypeType.ITEM_STORAGE)
                {
                    return update;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Turns the defense base into layout mappings on response and activates that layout only once
    /// the entity updates have been handled; it has no ValidateAction override of its own.
    /// </summary>
    public class FirstSyncPlayerDefenseInfoCommand :
        ActionSyncServerCommand<RequestFirstSyncDefenseBaseInfoNetwork, ResponseFirstSyncDefenseBaseInfoNetwork>
    {
        [Inject]
        public IDefenseService DefenseService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        /// <summary>
        /// Null until OnSuccessfulResponse assigns it; it carries the mappings over to
        /// HandleUpdatesFinished.
        /// </summary>
        private DefenseLayoutMappingsVO mappingsVo;

        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }

        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy
        {
            // DefenseBase has circular dependencies with PlayerBase
            get { return EntityUpdatesHandlingStrategy.PostProcess; }
        }

        protected override void OnSuccessfulResponse(ResponseFirstSyncDefenseBaseInfoNetwork message)
        {
            // The mapping VOs are built from the defense base view here, but they are not applied
            // yet.
            mappingsVo = DefenseSyncHelper.CreateMappingVOs(GameEntityService, message.DefenseBase);
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.FirstSyncDefenseBaseInfo;
        }

        protected override RequestFirstSyncDefenseBaseInfoNetwork ServerRequestParams()
        {
            return new RequestFirstSyncDefenseBaseInfoNetwork();
        }

        protected override void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
        {
            // NOTE: we don't want to do this in OnSuccessfulResponse because updates are being handled
            // asynchronously

            if (mappingsVo != null)
            {
                DefenseService.SetActiveLayout(mappingsVo);
            }
        }
    }

    /// <summary>
    /// Copies the earned normal and hard star counts of each saga map node into the saga map
    /// service, node by node.
    /// </summary>
    public class FirstSyncSagaMapInfoCommand :
        ActionSyncServerCommand<RequestSagaMapInfoNetwork, ResponseSagaMapInfoNetwork>
    {
        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public ISagaMapService SagaMapService { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.SagaMapInfo;
        }

        protected override RequestSagaMapInfoNetwork ServerRequestParams()
        {
            return new RequestSagaMapInfoNetwork();
        }

        protected override bool ValidateAction()
        {
            return GameEntityService.GetOwnPlayer() != null;
        }

        protected override void OnSuccessfulResponse(ResponseSagaMapInfoNetwork message)
        {
            List<DataSagaMapNodeNetwork> nodes = message.SagaMap.Nodes;
            foreach (DataSagaMapNodeNetwork node in nodes)
            {
                SagaMapService.UpdateEarnedStars(node.SagaMapLevelId, node.EarnedStarsNormal, node.EarnedStarsHard);
            }

            TrackClientFunnelSignal.Dispatch("RECEIVED_SAGA_MAP_INFO");
        }
    }

    /// <summary>
    /// Passes the quest infos from the response to the quest service in one call.
    /// </summary>
    public class FirstSyncQuestsInfoCommand :
        ActionSyncServerCommand<RequestQuestsInfoNetwork, ResponseQuestsInfoNetwork>
    {
        [Inject]
        public IQuestService QuestService { get; set; }

        [Inject]
        public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        protected override LogMessageType LogMessageType
        {
            get { return LogMessageType.ServerSync; }
        }

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.QuestsInfo;
        }

        protected override RequestQuestsInfoNetwork ServerRequestParams()
        {
            return new RequestQuestsInfoNetwork();
        }

        protected override void OnSuccessfulResponse(ResponseQuestsInfoNetwork message)
        {
            QuestService.UpdateQuests(message.QuestInfos);
            TrackClientFunnelSignal.Dispatch("RECEIVED_QUESTS_INFO");
        }
    }

    /// <summary>
    /// Initializes the Google game services service when the command executes.
    /// </summary>
    public class GoogleGameServicesInitCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public IUserPrefsService UserPrefsService { get; set; }

        [Inject]
        public IGoogleGameServicesService GoogleGameServicesService { get; set; }

        public override void Execute()
        {
            GoogleGameServicesService.Init();
        }
    }
    /// <summary>
    /// Initializes the item shop service synchronously; the command finishes when Execute returns.
    /// </summary>
    public class ItemShopServiceInitCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public IItemShopService ItemShopService { get; set; }

        public override void Execute()
        {
            ItemShopService.Init();
        }
    }
    /// <summary>
    /// Counts consecutively numbered loading tip texts that have a localization and passes that
    /// count to the loading tip service.
    /// </summary>
    public class LoadingTipServiceInitCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public ILoadingTipService LoadingTipService { get; set; }

        public override void Execute()
        {
            uint cnt = 0;
            string locaKey;
            // The loop stops at the first missing key. With prefix1 to prefix3 localized, cnt
            // reaches 4 on the failing check and Init gets 3; with no tips, cnt ends at 1 and Init
            // gets 0. If prefix2 is missing, prefix3 and later keys are never counted.
            do
            {
                cnt++;
                locaKey = LoadingTipService.TextIdPrefix + cnt;
            } while (actionRTS.localization.utils.LocalizeUtil.HasLocalization(locaKey));

            LoadingTipService.Init(cnt - 1);
        }
    }
    
    /// <summary>
    /// Takes the payment service from the module registry, binds it for injection and initializes
    /// the hard currency shop once payment is ready.
    /// </summary>
    public class HardCurrencyShopServiceInitCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public IHardCurrencyShopService HardCurrencyShopService { get; set; }

        [Inject]
        public com.elroria.environment.environments.IEnvironment Environment { get; set; }

        [Inject]
        public IPlayerDAO PlayerDAO { get; set; }

        [Inject]
        public network.model.IServerConfigurationModel ServerConfigurationModel { get; set; }


        public override void Execute()
        {
            // A missing payment service logs an error and ends the command without initializing
            // the hard currency shop.
            IPaymentService paymentService = Core.Modularity.Modularity.GetService<IPaymentService>();
            
            if (paymentService == null)
            {
                GGLog.LogError(
                    "Could not initialize Payment Module: PaymentService not initialized!",
                    LogMessageType.Payment);
                return;
            }

            // A cross-context binding lets other contexts inject this same payment service
            // instance.
            injectionBinder.Bind<IPaymentService>().To(paymentService).CrossContext();

            // Retain keeps the command alive until the async Init callback fires, and Release in
            // that callback lets the sequence continue. When the service is already initialized,
            // no callback runs, so HardCurrencyShopService.Init is called directly.
            if (!paymentService.IsInitialized)
            {
                this.Retain();
                paymentService.Init(this.OnPaymentShopInitialized);
            }
            else
            {
                HardCurrencyShopService.Init();
            }
        }
        
        /// <summary>
        /// Callback for the async payment init; it initializes the shop before Release, so the
        /// sequence continues only after the shop is set up.
        /// </summary>
        private void OnPaymentShopInitialized(bool hasAccount)
        {
            HardCurrencyShopService.Init();
            this.Release();
        }
    }
}
