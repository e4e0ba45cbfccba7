/*
 * Asks the server to start repairing one unit and reports the result through
 * StartRepairUnitConfirmSignal. ValidateAction looks up the unit entity from the key in Params and
 * rejects it if it is missing or already at full health. It also checks that the player has enough
 * steel for the repair cost and records any shortfall in _confirmVo.Costs. HandleResponse looks
 * the unit up again, attaches its base model, and applies any unit entity the server returns. It
 * then dispatches the VO, keeping any status set during validation.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.entities;
using com.elroria.ggLog;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.controller.commands;
using strange.extensions.command.impl;
using Gen.Com.Elroria.Rts.Commands.Data.Base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Data.Units;
using Gen.Com.Elroria.Rts.Commands.Errors;
using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
using Gen.Com.Elroria.Rts.Commands.Response.Unit;
using com.elroria.actionRTS.contexts.main.controller.services;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    public class StartRepairUnitCommand : AServerActionCommand<RequestStartRepairUnitNetwork, ResponseStartRepairUnitNetwork>
    {

        [Inject]
        public StartRepairUnitVO Params { get; set; }

        [Inject]
        public StartRepairUnitConfirmSignal ConfirmSignal { get; set; }

		[Inject]
		public IGameEntityService GameEntityService { get; set; }
			
		[Inject]
		public IFormulaService FormulaService { get; set; }

        [Inject]
        public IPlayerBaseService PlayerBaseService { get; set; }


		private StartRepairUnitConfirmVO _confirmVo = new StartRepairUnitConfirmVO();

		public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.StartRepairUnit;
		}

		/// <summary>
		/// Only the element id of the unit's entity token is sent to the server.
		/// </summary>
		public override RequestStartRepairUnitNetwork ServerRequestParams()
		{
			return new RequestStartRepairUnitNetwork()
            {
                UnitId = Params.ModelUniqueId.EntityToken.ElementId
            };
		}

		public override bool ValidateAction()
		{
			// The cost list is cleared first, so validation lists only the shortfall found in this
			// run.
			_confirmVo.Costs.Clear();
			_confirmVo.ModelUniqueId = Params.ModelUniqueId;
			
			PlayerEntity player = GameEntityService.GetOwnPlayer();

			// A lookup that finds no entity or an entity of another type both give null here,
			// which is reported as invalid parameters.
			UnitEntity unit = GameEntityService.GetGameEntity(Params.ModelUniqueId.EntityToken) as UnitEntity;

			if (player == null || unit == null)
			{
				_confirmVo.Status = CommandStatusEnum.InvalidParameters;
			}
			else 
			{
				int curHealth = unit.GetIntValue (GameEntityProperties.HP);
				int maxHealth = unit.GetIntValue (GameEntityProperties.MAX_HP);

				// A unit with HP at or above MAX_HP has nothing to repair. The steel check below
				// still runs and may replace this status.
				if( curHealth >= maxHealth )
				{
					_confirmVo.Status = CommandStatusEnum.InvalidParameters;
				}

				// check steel available
				int steelRepairCosts = FormulaService.CalculateUnitRepairCost (unit.BalancingLevelID, curHealth, maxHealth);
				int playerSteel = player.GetSteel ();
				// Example: a repair cost of 120 steel with 80 in stock adds a steel entry with
				// MissingAmount 40 and sets NotEnoughResources.
				if (playerSteel < steelRepairCosts) {
					_confirmVo.Costs.Add (new CostInfoPropertiesVO {
						Value = steelRepairCosts,
						ResourceId = ResourceTypeIdNetwork.Steel,
						MissingAmount = steelRepairCosts - playerSteel
					});
					
					_confirmVo.Status = CommandStatusEnum.NotEnoughResources;
				}
			}

			// The method returns true only if neither the unit check nor the steel check set a
			// status.
			return _confirmVo.Status == CommandStatusEnum.None;
		}

		public override void HandleResponse(ServerActionCommandStatus status, ResponseStartRepairUnitNetwork message)
        {
			if (status == ServerActionCommandStatus.Success) {
				if (message != null) 
				{
					// The unit is looked up again because HandleResponse receives only the
					// message, not the entity from validation.
					var unit = GameEntityService.GetGameEntity(Params.ModelUniqueId.EntityToken) as UnitEntity;
					
					if (unit != null) 
					{
						// The unit model is attached before the status code is checked, so
						// listeners get it even when the server reports an error.
						_confirmVo.UnitModel = PlayerBaseService.GetUnitModel (new ServerEntityKey(unit.GameEntityToken, unit.ParentEntityToken));
					}

                    if (message.StatusCode.Value != CommandErrors.OK)
                    {
                        status = ServerActionCommandStatus.NotValid;
                    }

                    if (message.UnitEntity != null)
                    {
                        UnitEntity updatedUnit = GameEntityService.UpdateUnit(message.UnitEntity);
                        // The check compares the entity returned by UpdateUnit with the one found
                        // above. A mismatch only logs a warning and does not change the status.
                        if (updatedUnit != unit)
                        {
                            GGLog.LogWarning("Server sent a different unit entity update than expected", LogMessageType.ServerSync);
                        }
                    }
				}
			}

			if (status == ServerActionCommandStatus.Success)
			{
				if( _confirmVo.Status == CommandStatusEnum.None )
                {
					_confirmVo.Status = CommandStatusEnum.Success;
				}
			}
			else
			{
				// Failed only replaces None, so a validation status such as NotEnoughResources is
				// the one reported.
				if( _confirmVo.Status == CommandStatusEnum.None )
                {
					_confirmVo.Status = CommandStatusEnum.Failed;
				}
			}

			GGLog.Log("OnStartRepairUnitConfirm: " + status
				+ " UnitId: "+ Params.ModelUniqueId.EntityToken.ElementId, LogMessageType.ServerSync);

            // Dispatch happens on every path, including a null message or a transport failure.
            ConfirmSignal.Dispatch(status, _confirmVo);
        }
    }
}
