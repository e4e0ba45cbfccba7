/*
 * Asks the server to unlock one base slot, paid either with fuel and steel or with hard currency,
 * after checking locally that the unlock is possible. ValidateAction fills the single _confirmVo
 * with the slot, every cost line of the slot and any shortfall, and passes only if it set no
 * status. HandleResponse applies the unlock locally when the server reports OK or an already
 * unlocked slot for the same id, treats anything else as NotValid, and dispatches
 * UnlockSlotConfirmSignal with the final status and that same VO.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.playerBase.impl;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using com.elroria.network.messageHandling.controller.commands;
using com.elroria.network.enums;
using com.elroria.gameEntity.vos.balancing.cost;
using com.elroria.ggLog;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class UnlockSlotCommand : AServerActionCommand<RequestUnlockSlotNetwork, ResponseUnlockSlotNetwork>
    {
        #region Inject

        /// <summary>
        /// Slot to unlock; sent in the request and compared with the slot id the server sends back.
        /// </summary>
        [Inject]
        public int SlotId { get; set; }

        /// <summary>
        /// True pays with hard currency, false with fuel and steel; decides which costs
        /// ValidateAction checks and is sent as UnlockForHC.
        /// </summary>
        [Inject]
        public bool IsUnlockForHardCurrency { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }

        [Inject]
        public PlayerBaseModel PlayerBaseModel { get; set; }

        [Inject]
        public IStaticDataService StaticDataService { get; set; }

        [Inject]
        public IGameEntityService GameEntityService { get; set; }

        [Inject]
        public UnlockSlotConfirmSignal UnlockSlotConfirmSignal { get; set; }
        #endregion

        #region Members

        /// <summary>
        /// Compared with each cost node's ResourceId to tell hard currency, fuel and steel costs
        /// apart.
        /// </summary>
        private const int HardCurrencyResourceId = 101000001;
        private const int FuelResourceId = 101000002;
        private const int SteelResourceId = 101000003;

        /// <summary>
        /// Shared by ValidateAction and HandleResponse: validation writes the slot, costs and any
        /// failure status, and the response handler keeps that status and dispatches this VO.
        /// </summary>
        private UnlockSlotConfirmVO _confirmVo = new UnlockSlotConfirmVO();

        #endregion
        public override RequestUnlockSlotNetwork ServerRequestParams()
        {
            return new RequestUnlockSlotNetwork { SlotId = SlotId, UnlockForHC = IsUnlockForHardCurrency };
        }

        public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.UnlockSlot;
        }

        public override bool ValidateAction()
        {
            PlayerEntity player = GameEntityService.GetOwnPlayer();

            _confirmVo.SlotModel = PlayerBaseModel.GetSlot(SlotId);
            _confirmVo.IsUnlockForHardCurrency = IsUnlockForHardCurrency;

            // Any of these sets InvalidParameters and skips the cost lookup, so a missing player
            // or slot never reaches the code below.
            if (player == null || _confirmVo.SlotModel == null || _confirmVo.SlotModel.Unlocked || !_confirmVo.SlotModel.CanUnlock)
            {
                _confirmVo.Status = CommandStatusEnum.InvalidParameters;
            }
            else
            {
                List<ICostNodeVO> costOfSlot = StaticDataService.GetSlotCosts(SlotId);
				
                int fuelAmount = 0;
                int steelAmount = 0;
                int hardCurrencyAmount = 0;

                // Every cost node goes into Costs whatever its type, but only Unlock nodes for
                // steel or fuel and UnlockHC nodes for hard currency set the amounts checked
                // below; a later node for the same resource overwrites an earlier one, and a
                // resource with no such node keeps amount 0.
                for (int i = 0; i < costOfSlot.Count; i++)
                {
                    ICostNodeVO cost = costOfSlot[i];
                    CostType costType = BalancingNamesConverter.GetCostTypeForString(cost.Type);
                    CostInfoPropertiesVO costInfo = new CostInfoPropertiesVO
                    {
						Value = cost.Amount,
						ResourceId = cost.ResourceId
                    };
					
                    switch (costType)
                    {
						case CostType.Unlock:
							if (cost.ResourceId == SteelResourceId)
							{
								steelAmount = cost.Amount;
							}
							else if(cost.ResourceId == FuelResourceId)
							{
								fuelAmount = cost.Amount;
							}
							break;
						case CostType.UnlockHC:
							if (cost.ResourceId == HardCurrencyResourceId)
							{
								hardCurrencyAmount = cost.Amount;
							}
							break;
					}

					_confirmVo.Costs.Add(costInfo);
				}

				// Only the chosen way of paying is checked. Example: the UnlockHC cost is 50 and
				// the player has 20, so the status becomes NotEnoughHardCurrency and that cost
				// line gets MissingAmount 30.
				if (IsUnlockForHardCurrency)
				{
					if (player.GetHardCurrency() < hardCurrencyAmount)
					{
						_confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;

						_confirmVo.Costs.Find(cost => cost.ResourceId == HardCurrencyResourceId).MissingAmount =
							hardCurrencyAmount - player.GetHardCurrency();
					}
				}
				else if (player.GetFuel() < fuelAmount || player.GetSteel() < steelAmount)
				{
					// Each short resource gets its own MissingAmount. Example: steel 500 and fuel
					// 200 needed, player holds 300 steel and 400 fuel, so only the steel line gets
					// MissingAmount 200.
					_confirmVo.Status = CommandStatusEnum.NotEnoughResources;

					if (player.GetFuel() < fuelAmount)
					{
						_confirmVo.Costs.Find(cost => cost.ResourceId == FuelResourceId).MissingAmount =
							fuelAmount - player.GetFuel();
					}

					if (player.GetSteel() < steelAmount)
					{
						_confirmVo.Costs.Find(cost => cost.ResourceId == SteelResourceId).MissingAmount =
							steelAmount - player.GetSteel();
					}
				}
			}

            return _confirmVo.Status == CommandStatusEnum.None;
        }

        public override void HandleResponse(ServerActionCommandStatus status, ResponseUnlockSlotNetwork message)
        {
            if (status == ServerActionCommandStatus.OK)
            {
                if (message != null)
                {
                    switch (message.StatusCode.Value)
                    {
                        case DataStatusCodeNetwork.DataStatusCodeType.OK:
                        // An already unlocked slot is handled like OK, so the local base is
                        // brought in line with the server.
                        case DataStatusCodeNetwork.DataStatusCodeType.SLOT_IS_ALREADY_UNLOCKED:
                            if (SlotId == message.SlotId)
                            {
                                PlayerBaseService.UnlockSlot(SlotId);

                                // Re-read after UnlockSlot so the VO dispatched below carries the
                                // slot as it is after the unlock.
                                _confirmVo.SlotModel = PlayerBaseModel.GetSlot(SlotId);
                            }
                            else
                            {
                                GGLog.LogWarning(
                                    "OnUnlockSlotConfirm: different Slot ID received from server: \n" + "Expecting: " +
                                    SlotId + "\nReceived: " + message.SlotId, LogMessageType.ServerSync);
                                // The parameter itself is downgraded, so the log line and the
                                // dispatched signal both report NotValid.
                                status = ServerActionCommandStatus.NotValid;
                            }
                            break;
                        default:
                            status = ServerActionCommandStatus.NotValid;
                            break;
                    }
                }
                else
                {
                    status = ServerActionCommandStatus.NotValid;
                }
            }


            if (status == ServerActionCommandStatus.OK)
            {
                // Success or Failed only replaces None, so a status set during validation reaches
                // the signal unchanged.
                if (_confirmVo.Status == CommandStatusEnum.None)
                {
                    _confirmVo.Status = CommandStatusEnum.Success;
                }
            }
            else
            {
                if (_confirmVo.Status == CommandStatusEnum.None)
                {
                    _confirmVo.Status = CommandStatusEnum.Failed;
                }
            }

            GGLog.Log("OnUnlockSlotConfirm: " + status + " SlotdId: " + SlotId, LogMessageType.ServerSync);

            UnlockSlotConfirmSignal.Dispatch(status, _confirmVo);
        }
    }
}
