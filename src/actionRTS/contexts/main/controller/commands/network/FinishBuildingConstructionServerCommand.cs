/*
 * Finishes a building's construction, either normally or instantly against hard currency.
 * ValidateAction resolves the building entity from the given token, finds its slot and decides
 * from the remaining construction time whether the request is allowed, writing any refusal into
 * the shared confirm object. ServerRequestParams reads the slot id from the entity found there, so
 * validation has to run first. HandleResponse applies the returned building, and a unit if one
 * comes with it, and records the outcome. Transport errors dispatch the confirm at once; for other
 * replies it is dispatched from HandleUpdatesFinished after a resource refresh.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
	using com.elroria.actionRTS.contexts.main.controller.enums;
	using com.elroria.actionRTS.contexts.main.controller.services;
	using com.elroria.actionRTS.contexts.main.controller.signals.server;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.contexts.main.utils;
	using com.elroria.actionRTS.contexts.main.model.playerBase;
	using com.elroria.actionRTS.contexts.main.vos;
	using com.elroria.actionRTS.contexts.main.view.signals;
	using com.elroria.actionRTS.dao;
	using com.elroria.actionRTS.entities;
	using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
	using Gen.Com.Elroria.Rts.Commands.Requests.Base;
	using Gen.Com.Elroria.Warlands.Protocol.Data;
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using com.elroria.actionRTS.teachings.enums;
	using com.elroria.actionRTS.teachings.signals;
	using com.elroria.ggLog;
	using com.elroria.network.enums;

	public class FinishBuildingConstructionServerCommand : SyncServerCommand<RequestFinishBuildingConstructionNetwork, ResponseFinishBuildingConstructionNetwork>
    {
        #region injected objects
		[Inject]
		public FinishBuildingConstructionVO Params { get; set; }

        [Inject]
		public FinishBuildingConstructionConfirmSignal ConfirmSignal { get; set; }

		[Inject]
		public IPlayerBaseService PlayerBaseService { get; set; }
		
		[Inject]
		public IGameEntityService GameEntityService { get; set; }
		
		[Inject]
		public IStaticDataService StaticDataService { get; set; }
		
		[Inject]
		public ICostValidatorService CostValidatorService { get; set; }
		
		[Inject]
		public TeachingGameEventSignal TeachingGameEventSignal { get; set; }
		
		[Inject]
		public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }
		
		[Inject]
		public IUnitDAO UnitDAO { get; set; }
        #endregion
        
		/// <summary>
		/// Set by ValidateAction and read by ServerRequestParams; it is null before validation.
		/// </summary>
		private BuildingEntity buildingEntity;
		
		/// <summary>
		/// One confirm object per command instance, shared by validation, response handling and the
		/// final dispatch. Its Status also serves as the validation result.
		/// </summary>
		private FinishBuildingConstructionConfirmVO _confirmVo = new FinishBuildingConstructionConfirmVO();

        #region implemented abstract members of Command

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.FinishBuildingConstruction;
        }

        protected override RequestFinishBuildingConstructionNetwork ServerRequestParams()
        {
            return new RequestFinishBuildingConstructionNetwork
            {
                SlotId = buildingEntity.SlotId,
                Instant = Params.IsInstant
            };
        }

        protected override EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy { get { return EntityUpdatesHandlingStrategy.PostProcess; } }
        protected override bool ValidateAction()
        {
			// Without a token no entity can be looked up, so validation stops with a warning and
			// sets no status on the confirm object.
			if (Params.ItemId.EntityToken == null)
			{
				GGLog.LogWarning("No item id provided, can't finish construction.");
				return false;
			}

			buildingEntity = GameEntityService.GetGameEntity(Params.ItemId.EntityToken) as BuildingEntity;
			if (buildingEntity == null)
			{
				GGLog.LogWarning("Provided id '" + Params.ItemId + "' is not from building entity, can't finish construction.");
				return false;
			}

			_confirmVo.Slot = PlayerBaseService.GetSlotByID(buildingEntity.SlotId);
            // A slot without a building under construction is invalid; the null-conditional chain
            // also covers a missing slot or building.
            if (_confirmVo.Slot?.Building?.Construction != null)
			{
				// Remaining time is clamped at zero, so a construction whose time has already
				// elapsed skips all the checks below.
				float constructionTimeLeft = Math.Max(0, _confirmVo.Slot.Building.Construction.FinishingTimeInFuture - Time.realtimeSinceStartup);
				if (constructionTimeLeft > 0)
				{
					int instantFinishTimeout = StaticDataService.GetIntConstant(101006003);

					// Only remaining time above the static-data constant needs the instant path.
					// For example, with a constant of 60, 30 seconds left passes without cost.
					// With 120 left, the request needs IsInstant and enough hard currency, and
					// fails with InvalidParameters when not instant.
					if (constructionTimeLeft > instantFinishTimeout)
					{
						if (Params.IsInstant)
						{
							// The cost check also fills the confirm object's Cost through the out
							// parameter.
							if (!CostValidatorService.CheckCostsForSkippingConstruction(constructionTimeLeft, out _confirmVo.Cost))
							{
								_confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;
							}
						}
						else
						{
							_confirmVo.Status = CommandStatusEnum.InvalidParameters;
						}
					}
				}
			}
			else
			{
				_confirmVo.Status = CommandStatusEnum.InvalidParameters;

			}

            // Validation passes only while every branch left Status at None.
            return _confirmVo.Status == CommandStatusEnum.None;
        }

        /// <summary>
        /// Status from HandleResponse, kept for the confirm dispatched in HandleUpdatesFinished.
        /// </summary>
        private ServerCommandStatus _status;

        protected override void HandleResponse(ServerCommandStatus status, ResponseFinishBuildingConstructionNetwork message)
        {
            if (status == ServerCommandStatus.OK)
            {
                if (message != null && message.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.OK)
                {
                    // A status already set during validation is kept rather than overwritten with
                    // Success.
                    if (_confirmVo.Status == CommandStatusEnum.None)
                    {
                        _confirmVo.Status = CommandStatusEnum.Success;
                    }
					BuildingEntity finishedBuildingEntity = GameEntityService.UpdatePlayerBaseBuilding(message.Building);
					if (message.Unit != null)
					{
					    // The unit's buff state is taken from the entity update whose token equals
					    // the unit's buff system token, if there is one.
					    DataEntityUpdateNetwork buffUpdate = message.EntityUpdates.Find((entity) => entity.EntityToken.Equals(message.Unit.BuffSystemToken));
                        finishedBuildingEntity.Unit = GameEntityService.CreateUnit(message.Unit, buffUpdate);
                        int level = StaticDataService.GetUnitLevel(finishedBuildingEntity.Unit.BalancingLevelID).Level;
                    
                        // Records the new unit's current level as the last one seen.
                        UnitDAO.SaveLastSeenUnitLevelUp(finishedBuildingEntity.Unit, level);
                    }
                    
                    PlayerBaseService.SyncSlotModelFromServer(finishedBuildingEntity);
                }
                else
                {
                    status = ServerCommandStatus.ValidationError;
                    // Even on failure, the server's building state is applied when the message
                    // carries one.
                    if (message != null && message.Building != null)
                    {
                        GameEntityService.UpdatePlayerBaseBuilding(message.Building);
                    }
                    if (_confirmVo.Status == CommandStatusEnum.None)
                    {
                        _confirmVo.Status = CommandStatusEnum.Failed;
                    }
                }
            }
            else
            {
                // Transport failures dispatch straight away, with the transport status and
                // whatever validation put on the confirm object.
                ConfirmSignal.Dispatch(status, _confirmVo);
                TeachingGameEventSignal.Dispatch(TeachingGameEvent.ConstructionSlotBusyDialogClosed);
            }
            _status = status;
        }

        /// <summary>
        /// Dispatches the resource refresh before the confirm, using the status saved by
        /// HandleResponse, and then the same teaching event as the failure path.
        /// </summary>
        protected override void HandleUpdatesFinished (List<DataEntityUpdateNetwork> entityUpdates)
        {
			ResourcesChangedProxySignal.Dispatch();
			ConfirmSignal.Dispatch(_status, _confirmVo);
            TeachingGameEventSignal.Dispatch(TeachingGameEvent.ConstructionSlotBusyDialogClosed);
        }

        #endregion

    }
}
