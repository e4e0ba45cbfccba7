/*
 * Asks the server to place a new building at a given slot, optionally finishing it instantly, and
 * reports the result through StartBuildingConstructionConfirmSignal. ValidateAction checks locally
 * that the level, player and slot exist, the player level, the per-building count limit, whether
 * another construction is running, and the costs. It records the outcome in _confirmVo.
 * HandleResponse creates the building entity and an attached unit if one is sent, then syncs the
 * slot model. On success the confirmation is held back in _status and dispatched from
 * HandleUpdatesFinished, once the entity updates have been handled.
 */
using System;
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.playerBase.slot;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using strange.extensions.command.impl;
using Gen.Com.Elroria.Rts.Commands.Data.Base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Data.Unit;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using Gen.Com.Elroria.Rts.Commands.Errors;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class StartBuildingConstructionCommand : AServerActionCommand<RequestStartBuildingConstructionNetwork, ResponseStartBuildingConstructionNetwork>
    {
        /// <summary>
        /// Store the status so that we can dispatch it when the updates arrive
        /// </summary>
        private ServerActionCommandStatus _status;


        [Inject]
        public StartBuildingConstructionVO Params { get; set; }

        [Inject]
        public StartBuildingConstructionConfirmSignal ConfirmSignal { get; set; }

		[Inject]
		public IStaticDataService StaticDataService { get; set; }
			
		[Inject]
		public IFormulaService FormulaService { get; set; }
		
		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public ICostValidatorService CostValidator { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        private StartBuildingConstructionConfirmVO _confirmVo = new StartBuildingConstructionConfirmVO();


		public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.StartBuildingConstruction;
		}

		public override RequestStartBuildingConstructionNetwork ServerRequestParams()
		{
			
            // The request sends the building id taken from the level record, not the level id,
            // together with the slot and the instant flag.
            IBuildinglevelItemNodeVO levelVo = StaticDataService.GetBuildingLevel(Params.BuildingLevelID);
			
			return new RequestStartBuildingConstructionNetwork()
            {
                BuildingXmlId = levelVo.BuildingId,
				SlotId = Params.SlotID,
				Instant = Params.IsInstant
            };
		}

        /// <summary>
        /// PostProcess is the strategy this command picks. Its success dispatch is deferred to
        /// HandleUpdatesFinished.
        /// </summary>
        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy
        {
            get
            {
                return EntityUpdatesHandlingStrategy.PostProcess;
            }
        }

		/// <summary>
		/// Apart from the null checks, a failed check does not return early. Every later check
		/// still runs, so the last failing check decides the final status.
		/// </summary>
		public override bool ValidateAction()
		{
			PlayerEntity player = GameEntityService.GetOwnPlayer();

			IBuildinglevelItemNodeVO levelVo = StaticDataService.GetBuildingLevel( Params.BuildingLevelID);
			_confirmVo.Slot = PlayerBaseService.GetSlotByID(Params.SlotID);
			_confirmVo.IsInstant = Params.IsInstant;
			
			// On invalid parameters the status is set and the request is rejected before the
			// checks that follow dereference the level or player.
			if (levelVo == null || player == null || _confirmVo.Slot == null)
			{
				_confirmVo.Status = CommandStatusEnum.InvalidParameters;
				return false;
			}

			int currentPlayerLevel = player.GetCurrentLevel ();
			int requiredPlayerLevel = StaticDataService.GetRequiredPlayerLevel (Params.BuildingLevelID);

			// The required level comes from static data for the target building level. A player
			// below it is rejected as invalid parameters.
			if (currentPlayerLevel < requiredPlayerLevel)
			{
				_confirmVo.Status = CommandStatusEnum.InvalidParameters;
			}

			// check if the maximum count of buildings is reached
			int maxBuildingCount = StaticDataService.GetBuildingMaxCount (levelVo.BuildingId);
			int currentBuildingCount = PlayerBaseService.GetBuildingCount (levelVo.BuildingId);

			// The count compares existing buildings of the same building id with the static
			// maximum. For example, a maximum of 2 with 2 already built rejects a third.
			if (currentBuildingCount >= maxBuildingCount) {
				_confirmVo.Status = CommandStatusEnum.InvalidParameters;
			}			

            // Only one construction may run at a time. ValidationError tells the UI why the
            // parameters were invalid.
            IPlayerBaseSlotModel slotUnderConstruction = PlayerBaseService.GetSlotUnderConstruction();
			if (slotUnderConstruction != null)
			{
                _confirmVo.Status = CommandStatusEnum.InvalidParameters;
                _confirmVo.ValidationError = BaseBuildingConstructionUpgradeVO.ValidationErrorType.HasOngoingConstruction;
			}

			// CheckCostsForBuilding fills _confirmVo.Costs with one entry per resource even when
			// it fails, so the list can be searched here. The IsInstant flag is passed along with
			// the building level.
			if( !CostValidator.CheckCostsForBuilding(Params.BuildingLevelID, Params.IsInstant, out _confirmVo.Costs))
			{
				// If any insufficient entry is hard currency, the status becomes
				// NotEnoughHardCurrency. Otherwise it becomes NotEnoughResources, even when other
				// resources are also short.
				CostInfoPropertiesVO cost = _confirmVo.Costs.Find(delegate(CostInfoPropertiesVO cost2) { return !cost2.IsSufficient && (cost2.ResourceId == ResourceTypeIdNetwork.HardCurrency); });
				
				if(cost != null)
					_confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;
				else
					_confirmVo.Status = CommandStatusEnum.NotEnoughResources;
			}
			
			return _confirmVo.Status == CommandStatusEnum.None;
		}

		/// <summary>
		/// Sets the final status and either dispatches at once on failure or stores it for
		/// HandleUpdatesFinished.
		/// </summary>
		public override void HandleResponse(ServerActionCommandStatus status, ResponseStartBuildingConstructionNetwork message)
        {
            if (status == ServerActionCommandStatus.Success)
            {
                if (message != null && message.StatusCode.Value == CommandErrors.OK)
                {
                    // The building entity is created from the response and later passed to
                    // SyncSlotModelFromServer.
                    BuildingEntity building = GameEntityService.CreatePlayerBaseBuilding(message.Building, message.BuildingInventoryAndBuffs);
                    if (message.Unit != null)
                    {
						// The unit's buff data is matched by comparing each entity update's token
						// with the unit's BuffSystemToken. List.Find returns null when no update
						// matches.
						DataEntityUpdateNetwork entityUpdate = message.EntityUpdates.Find(delegate(DataEntityUpdateNetwork entity) { return entity.EntityToken.Equals(message.Unit.BuffSystemToken); });
                        building.Unit = GameEntityService.CreateUnit(message.Unit, entityUpdate);
                    }

                    // Syncing runs after the unit is attached, so the slot model sees the building
                    // together with its unit.
                    PlayerBaseService.SyncSlotModelFromServer(building);


                    if (_confirmVo.Status == CommandStatusEnum.None)
                    {
                        _confirmVo.Status = CommandStatusEnum.Success;
                    }
                }
                else
                {
                    // A null message or an error code turns a transport success into NotValid, so
                    // it takes the immediate dispatch path below.
                    status = ServerActionCommandStatus.NotValid;

                    if (_confirmVo.Status == CommandStatusEnum.None)
                    {
                        _confirmVo.Status = CommandStatusEnum.Failed;
                    }
                }
            }

            GGLog.Log("OnStartBuildingConstructionConfirm: " + status
                + "\n SlotdId: " + Params.SlotID
                + " BuildingLevelID: " + Params.BuildingLevelID
                + " IsInstant: " + Params.IsInstant, LogMessageType.ServerSync);

            // Keeps the status for HandleUpdatesFinished, which dispatches with this stored value.
            _status = status;

            // Only non-success outcomes dispatch here, so a successful construction is not
            // announced twice.
            if (_status != ServerActionCommandStatus.Success)
            {
                ConfirmSignal.Dispatch(_status, _confirmVo);
            }
        }

        /// <summary>
        /// Dispatches the confirmation once the entity updates are handled.
        /// </summary>
        /// <param name="entityUpdates">Entity updates.</param>
        protected override void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
        {
            // The base handling runs first, so listeners of the confirm signal see the entity
            // updates already applied.
            base.HandleUpdatesFinished(entityUpdates);

            ConfirmSignal.Dispatch(_status, _confirmVo);
         
        }


 
    }
}
