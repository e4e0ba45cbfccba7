/*
 * Unlocks a base slot, paid either with steel and fuel or with hard currency. ValidateAction loads
 * the slot and rejects slots that are missing, already unlocked or not unlockable. It then
 * collects every configured cost into a shared confirm VO and records missing amounts when the
 * player cannot pay. HandleResponse unlocks the slot locally once the server agrees and sets a
 * final status. It then dispatches the ServerCommandStatus and the VO on the confirm signal.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.playerBase;
using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.ggLog;
using com.elroria.network.enums;
using System;
using System.Collections.Generic;
using strange.extensions.injector.api;
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	public class UnlockSlotServerCommand : SyncServerCommand<RequestUnlockSlotNetwork, ResponseUnlockSlotNetwork>
	{
		/// <summary>
		/// The slot to unlock; it is sent to the server and must match the SlotId in the reply.
		/// </summary>
		[Inject]
		public int SlotId
		{
			get;
			set;
		}

		/// <summary>
		/// Chooses the payment path: true checks only the hard-currency cost, false checks only
		/// fuel and steel.
		/// </summary>
		[Inject]
		public bool IsUnlockForHardCurrency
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
		public PlayerBaseModel PlayerBaseModel
		{
			get;
			set;
		}

		[Inject]
		public IStaticDataService StaticDataService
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
		public UnlockSlotConfirmSignal UnlockSlotConfirmSignal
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
		/// Shared by ValidateAction and HandleResponse, so validation must run first to fill the
		/// slot model, costs and status.
		/// </summary>
		private UnlockSlotConfirmVO _confirmVo = new UnlockSlotConfirmVO();

		protected override RequestUnlockSlotNetwork ServerRequestParams()
		{
			return new RequestUnlockSlotNetwork
			{
				SlotId = this.SlotId,
				UnlockForHC = this.IsUnlockForHardCurrency
			};
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.UnlockSlot;
		}

		protected override bool ValidateAction()
		{
			PlayerEntity ownPlayer = this.GameEntityService.GetOwnPlayer();
			this._confirmVo.SlotModel = this.PlayerBaseModel.GetSlot(this.SlotId);
			this._confirmVo.IsUnlockForHardCurrency = this.IsUnlockForHardCurrency;
			// Any one of the four conditions marks the request InvalidParameters and skips the
			// cost check.
			if (ownPlayer == null || this._confirmVo.SlotModel == null || this._confirmVo.SlotModel.Unlocked || !this._confirmVo.SlotModel.CanUnlock)
			{
				this._confirmVo.Status = CommandStatusEnum.InvalidParameters;
			}
			else
			{
				List<ICostNodeVO> slotCosts = this.StaticDataService.GetSlotCosts(this.SlotId);
				long fuelCost = 0L;
				long steelCost = 0L;
				long hardCurrencyCost = 0L;
				// Every cost node is added to Costs whatever its type. Only Unlock nodes for the
				// steel or fuel resource ids, and UnlockHC nodes for the hard-currency id, set the
				// totals checked below. A later node of the same kind overwrites an earlier amount
				// instead of adding to it.
				for (int i = 0; i < slotCosts.Count; i++)
				{
					ICostNodeVO costNode = slotCosts[i];
					CostType costType = BalancingNamesConverter.GetCostTypeForString(costNode.Type);
					CostInfoPropertiesVO costInfo = new CostInfoPropertiesVO
					{
						Value = costNode.Amount,
						ResourceId = costNode.ResourceId
					};
					if (costType != CostType.Unlock)
					{
						if (costType == CostType.UnlockHC)
						{
							if (costNode.ResourceId == 101000001)
							{
								hardCurrencyCost = costNode.Amount;
							}
						}
					}
					else if (costNode.ResourceId == 101000003)
					{
						steelCost = costNode.Amount;
					}
					else if (costNode.ResourceId == 101000002)
					{
						fuelCost = costNode.Amount;
					}
					this._confirmVo.Costs.Add(costInfo);
				}
				if (this.IsUnlockForHardCurrency)
				{
					// Example: a hard-currency cost of 50 with a balance of 30 sets
					// NotEnoughHardCurrency and MissingAmount 20 on the cost entry with the
					// hard-currency resource id.
					if (ownPlayer.GetHardCurrency() < hardCurrencyCost)
					{
						this._confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;
						this._confirmVo.Costs.Find((CostInfoPropertiesVO cost) => cost.ResourceId == 101000001).MissingAmount = hardCurrencyCost - ownPlayer.GetHardCurrency();
					}
				}
				else if (ownPlayer.GetFuel() < fuelCost || ownPlayer.GetSteel() < steelCost)
				{
					this._confirmVo.Status = CommandStatusEnum.NotEnoughResources;
					if (ownPlayer.GetFuel() < fuelCost)
					{
						this._confirmVo.Costs.Find((CostInfoPropertiesVO cost) => cost.ResourceId == 101000002).MissingAmount = fuelCost - ownPlayer.GetFuel();
					}
					if (ownPlayer.GetSteel() < steelCost)
					{
						this._confirmVo.Costs.Find((CostInfoPropertiesVO cost) => cost.ResourceId == 101000003).MissingAmount = steelCost - ownPlayer.GetSteel();
					}
				}
			}
			return this._confirmVo.Status == CommandStatusEnum.None;
		}

		/// <summary>
		/// Both OK and SLOT_IS_ALREADY_UNLOCKED count as success, provided the reply's slot id
		/// matches; the local base is then unlocked and the slot model is re-read so the VO shows
		/// the new state.
		/// </summary>
		protected override void HandleResponse(ServerCommandStatus status, ResponseUnlockSlotNetwork message)
		{
			if (status == ServerCommandStatus.OK)
			{
				if (message != null)
				{
					switch (message.StatusCode.Value)
					{
					case DataStatusCodeNetwork.DataStatusCodeType.OK:
					case DataStatusCodeNetwork.DataStatusCodeType.SLOT_IS_ALREADY_UNLOCKED:
						if (this.SlotId == message.SlotId)
						{
							PlayerEntity ownPlayer = this.GameEntityService.GetOwnPlayer();
							this.PlayerBaseService.UnlockSlot(ownPlayer.PlayerBase, this.SlotId);
							this._confirmVo.SlotModel = this.PlayerBaseModel.GetSlot(this.SlotId);
						}
						else
						{
							// A mismatched slot id leaves local state untouched and fails the
							// command.
							GGLog.LogWarning("OnUnlockSlotConfirm: different Slot ID received from server: \nExpecting: " + this.SlotId + "\nReceived: " + message.SlotId, LogMessageType.ServerSync);
							status = ServerCommandStatus.ValidationError;
						}
						break;
					// Every other server status code, like a null message, downgrades the result
					// to ValidationError.
					default:
						status = ServerCommandStatus.ValidationError;
						break;
					}
				}
				else
				{
					status = ServerCommandStatus.ValidationError;
				}
			}
			// A validation status already in the VO is kept; None becomes Success or Failed, and
			// only the OK case dispatches the resources-changed signal.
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
			GGLog.Log("OnUnlockSlotConfirm: " + status + " SlotdId: " + this.SlotId, LogMessageType.ServerSync);
			this.UnlockSlotConfirmSignal.Dispatch(status, this._confirmVo);
		}
	}
}
