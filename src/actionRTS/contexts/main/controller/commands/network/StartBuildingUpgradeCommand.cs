/*
 * Requests an upgrade of the building at a given slot, optionally finishing it instantly, and
 * reports the result through StartBuildingUpgradeConfirmSignal. ValidateAction checks that the
 * target level, player and slot exist, the required player level, whether another construction is
 * running, and the costs. It writes the outcome into _confirmVo. HandleResponse updates the
 * building entity and its slot model when the server reports OK, and then always dispatches at
 * once. A status set during validation is kept, because only a None status is replaced.
 */
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.playerBase.slot;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using strange.extensions.command.impl;
using Gen.Com.Elroria.Rts.Commands.Data.Base;
using Gen.Com.Elroria.Rts.Commands.Data.Hero;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Data.Items;
using Gen.Com.Elroria.Rts.Commands.Data.Unit;
using Gen.Com.Elroria.Rts.Commands.Errors;
using Gen.Com.Elroria.Rts.Commands.Messages.Vo;
using Gen.Com.Elroria.Rts.Commands.Requests.Base;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class StartBuildingUpgradeCommand : AServerActionCommand<RequestStartBuildingUpgradeNetwork, ResponseStartBuildingUpgradeNetwork>
    {

        [Inject]
        public StartBuildingUpgradeVO Params { get; set; }

        [Inject]
        public StartBuildingUpgradeConfirmSignal ConfirmSignal { get; set; }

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

		private StartBuildingUpgradeConfirmVO _confirmVo = new StartBuildingUpgradeConfirmVO();

		public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.StartBuildingUpgrade;
		}

		/// <summary>
		/// Only the slot and the instant flag are sent. BuildingLevelID is used only for local
		/// validation and the log line.
		/// </summary>
		public override RequestStartBuildingUpgradeNetwork ServerRequestParams()
		{
			return new RequestStartBuildingUpgradeNetwork()
            {
				SlotId = Params.SlotID,
				Instant = Params.IsInstant
            };
		}

		/// <summary>
		/// After the null checks, every check runs and may overwrite the status, so the last
		/// failing check wins. The method returns true only if the status is still None.
		/// </summary>
		public override bool ValidateAction()
		{
			PlayerEntity player = GameEntityService.GetOwnPlayer();

			var levelVo = StaticDataService.GetBuildingLevel( Params.BuildingLevelID);
			_confirmVo.Slot = PlayerBaseService.GetSlotByID(Params.SlotID);
			_confirmVo.IsInstant = Params.IsInstant;
			
			// Checks stop at this point, so a null level, player or slot does not reach the calls
			// below.
			if (levelVo == null || player == null || _confirmVo.Slot == null)
			{
				_confirmVo.Status = CommandStatusEnum.InvalidParameters;
				return false;
			}

			int currentPlayerLevel = player.GetCurrentLevel();
			int requiredPlayerLevel = StaticDataService.GetRequiredPlayerLevel(Params.BuildingLevelID);

			// The required level is read for the target level id from Params, not for the
			// building's current level.
			if (currentPlayerLevel < requiredPlayerLevel)
			{
				_confirmVo.Status = CommandStatusEnum.InvalidParameters;
			}

            // Any ongoing construction or upgrade anywhere in the base blocks this one, and
            // ValidationError names the reason.
            var slotUnderConstruction = PlayerBaseService.GetSlotUnderConstruction();
			if (slotUnderConstruction != null)
			{
                _confirmVo.Status = CommandStatusEnum.InvalidParameters;
                _confirmVo.ValidationError = BaseBuildingConstructionUpgradeVO.ValidationErrorType.HasOngoingConstruction;
			}



			// When costs fail, an insufficient hard currency entry gives NotEnoughHardCurrency.
			// Any other shortfall gives NotEnoughResources.
			if( !CostValidator.CheckCostsForBuilding(Params.BuildingLevelID, Params.IsInstant, out _confirmVo.Costs))
			{
				var cost = _confirmVo.Costs.Find(delegate(CostInfoPropertiesVO cost2) { return !cost2.IsSufficient && (cost2.ResourceId == ResourceTypeIdNetwork.HardCurrency); });
				
				if(cost != null)
					_confirmVo.Status = CommandStatusEnum.NotEnoughHardCurrency;
				else
					_confirmVo.Status = CommandStatusEnum.NotEnoughResources;
			}

			return _confirmVo.Status == CommandStatusEnum.None;
		}

		public override void HandleResponse(ServerActionCommandStatus status, ResponseStartBuildingUpgradeNetwork message)
        {
            if (status == ServerActionCommandStatus.Success) 
            {
				if( message != null && message.StatusCode.Value == CommandErrors.OK)
				{
					// The status is set before the building is updated. A status from validation
					// is left unchanged.
					if (_confirmVo.Status == CommandStatusEnum.None) 
					{
						_confirmVo.Status = CommandStatusEnum.Success;
					}
						
                   // The existing building entity is updated from the response, and the returned
                   // entity drives the slot model sync.
                   var building = GameEntityService.UpdatePlayerBaseBuilding( message.Building );
   
                   PlayerBaseService.SyncSlotModelFromServer(building);
				}
				else
				{
                    // A missing message or an error code turns a transport success into NotValid
                    // before logging and dispatch.
                    status = ServerActionCommandStatus.NotValid;

                    if (_confirmVo.Status == CommandStatusEnum.None)
                    {
                        _confirmVo.Status = CommandStatusEnum.Failed;
                    }
				}
            }

            GGLog.Log("OnStartBuildingUpgradeConfirm: " + status
                + "\n SlotdId: " + Params.SlotID
                + " BuildingLevelID: " + Params.BuildingLevelID
                + " IsInstant: " + Params.IsInstant, LogMessageType.ServerSync);

            // Dispatch happens on every path, including transport failures that skip the block
            // above.
            ConfirmSignal.Dispatch(status, _confirmVo);
        }
    }
}
