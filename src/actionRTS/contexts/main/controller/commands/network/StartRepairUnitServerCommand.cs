/*
 * Requests a repair for one of the player's units. It checks locally that the unit is damaged and
 * that the player has enough steel, and it applies the server's unit update once the reply
 * arrives. ValidateAction and HandleResponse share one confirm VO. Validation records the status
 * and any missing costs in it, and the response step adds the unit model and a final status. The
 * step then dispatches the VO, together with the ServerCommandStatus, on the confirm signal.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using Gen.Com.Elroria.Rts.Commands.Response.Unit;
using com.elroria.actionRTS.entities;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.ggLog;
using com.elroria.network.enums;
using strange.extensions.injector.api;
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	public class StartRepairUnitServerCommand : SyncServerCommand<RequestStartRepairUnitNetwork, ResponseStartRepairUnitNetwork>
	{
		[Inject]
		public StartRepairUnitVO Params
		{
			get;
			set;
		}

		[Inject]
		public StartRepairUnitConfirmSignal ConfirmSignal
		{
			get;
			set;
		}

		[Inject]
		public IGameEntityService GameEntityService
		{
			get;
			set;
		}

		[Inject]
		public IFormulaService FormulaService
		{
			get;
			set;
		}

		[Inject]
		public IPlayerBaseService PlayerBaseService
		{
			get;
			set;
		}

		[Inject]
		public ResourcesChangedProxySignal ResourcesChangedProxySignal
		{
			get;
			set;
		}

		/// <summary>
		/// One VO per command instance; ValidateAction must run before HandleResponse so the VO
		/// already holds the unit id, costs and any validation status.
		/// </summary>
		private StartRepairUnitConfirmVO _confirmVo = new StartRepairUnitConfirmVO();

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.StartRepairUnit;
		}

		/// <summary>
		/// The server identifies the unit only by the ElementId of its entity token.
		/// </summary>
		protected override RequestStartRepairUnitNetwork ServerRequestParams()
		{
			return new RequestStartRepairUnitNetwork
			{
				UnitId = this.Params.ModelUniqueId.EntityToken.ElementId
			};
		}

		/// <summary>
		/// Validation passes only while the VO's Status still equals None. Costs are cleared first
		/// so that a repeated validation does not append a second cost entry.
		/// </summary>
		protected override bool ValidateAction()
		{
			this._confirmVo.Costs.Clear();
			this._confirmVo.ModelUniqueId = this.Params.ModelUniqueId;
			PlayerEntity ownPlayer = this.GameEntityService.GetOwnPlayer();
			UnitEntity unitEntity = this.GameEntityService.GetGameEntity(this.Params.ModelUniqueId.EntityToken) as UnitEntity;
			if (ownPlayer == null || unitEntity == null)
			{
				this._confirmVo.Status = CommandStatusEnum.InvalidParameters;
			}
			else
			{
				int currentHealth = unitEntity.GetIntValue(101003016);
				int totalHealth = unitEntity.GetIntValue(101003006);
				// A unit at or above the second value is rejected, but the check does not return,
				// so the cost check below still runs. If steel is also short, NotEnoughResources
				// overwrites InvalidParameters.
				if (currentHealth >= totalHealth)
				{
					this._confirmVo.Status = CommandStatusEnum.InvalidParameters;
				}
				long repairCost = this.FormulaService.CalculateUnitRepairCost(unitEntity.BalancingLevelID, currentHealth, totalHealth);
				long steel = ownPlayer.GetSteel();
				// Example: a repair cost of 500 with 320 steel adds a cost entry with Value 500
				// and MissingAmount 180, and sets NotEnoughResources.
				if (steel < repairCost)
				{
					this._confirmVo.Costs.Add(new CostInfoPropertiesVO
					{
						Value = repairCost,
						ResourceId = 101000003,
						MissingAmount = repairCost - steel
					});
					this._confirmVo.Status = CommandStatusEnum.NotEnoughResources;
				}
			}
			return this._confirmVo.Status == CommandStatusEnum.None;
		}

		/// <summary>
		/// On a transport OK with a message, the unit model is re-read before the status code is
		/// checked. A non-OK code downgrades the status to ValidationError. The unit update in the
		/// message is still applied either way.
		/// </summary>
		protected override void HandleResponse(ServerCommandStatus status, ResponseStartRepairUnitNetwork message)
		{
			if (status == ServerCommandStatus.OK)
			{
				if (message != null)
				{
					UnitEntity unitEntity = this.GameEntityService.GetGameEntity(this.Params.ModelUniqueId.EntityToken) as UnitEntity;
					if (unitEntity != null)
					{
						this._confirmVo.UnitModel = this.PlayerBaseService.GetUnitModel(new ServerEntityKey(unitEntity.GameEntityToken, unitEntity.ParentEntityToken));
					}
					if (message.StatusCode.Value != DataStatusCodeNetwork.DataStatusCodeType.OK)
					{
						status = ServerCommandStatus.ValidationError;
					}
					if (message.UnitEntity != null)
					{
						UnitEntity updatedUnit = this.GameEntityService.UpdateUnit(message.UnitEntity);
						// Compares object references: a warning is logged if the entity returned
						// by UpdateUnit is not the one looked up by the requested token, including
						// when that lookup returned null.
						if (unitEntity != updatedUnit)
						{
							GGLog.LogWarning("Server sent a different unit entity update than expected", LogMessageType.ServerSync);
						}
					}
				}
			}
			// A validation status already in the VO is kept; None becomes Success or Failed
			// depending on the final ServerCommandStatus, and only the OK case refreshes
			// resources.
			if (status == ServerCommandStatus.OK)
			{
				if (this._confirmVo.Status == CommandStatusEnum.None)
				{
					this._confirmVo.Status = CommandStatusEnum.Success;
				}
				this.ResourcesChangedProxySignal.Dispatch();
			}
			else if (this._confirmVo.Status == CommandStatusEnum.None)
			{
				this._confirmVo.Status = CommandStatusEnum.Failed;
			}
			GGLog.Log("OnStartRepairUnitConfirm: " + status + " UnitId: " + this.Params.ModelUniqueId.EntityToken.ElementId, LogMessageType.ServerSync);
			this.ConfirmSignal.Dispatch(status, this._confirmVo);
		}
	}
}
