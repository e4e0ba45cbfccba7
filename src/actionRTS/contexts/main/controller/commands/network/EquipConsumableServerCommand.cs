/*
 * Equips a stack of a consumable on a unit. When the requested amount is zero, ServerRequestParams
 * picks the amount itself from the consumable's default stack size and what the inventory holds;
 * otherwise the given amount is sent unchanged. On success the confirm object receives freshly
 * built info for the unit and a snapshot of the whole player inventory.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	using com.elroria.actionRTS.balancing.gen.enums;
	using com.elroria.actionRTS.balancing.gen.vos;
	using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
	using com.elroria.actionRTS.contexts.main.controller.services;
	using com.elroria.actionRTS.contexts.main.controller.signals.server;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.contexts.main.utils;
	using com.elroria.actionRTS.contexts.main.vos;
	using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Gen.Com.Elroria.Rts.Commands.Requests.Unit;
	using Gen.Com.Elroria.Rts.Commands.Response.Unit;

	public class EquipConsumableServerCommand : ConfirmActionSyncServerCommand<RequestSetUnitConsumableNetwork, ResponseSetUnitConsumableNetwork, EquipConsumableConfirmSignal, EquipConsumableConfirmVO>
    {
        #region injected objects
        [Inject]
        public EquipConsumableVO Params { get; set; }
		
		[Inject]
		public IGameEntityService GameEntityService { get; set; }
		
		[Inject]
		public IStaticDataService StaticDataService { get; set; }
		
		[Inject]
		public IPlayerInventoryService PlayerInventoryService { get; set; }
		
		[Inject]
		public IFormulaService FormulaService { get; set; }
        #endregion

        #region implemented abstract members of Command

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.SetUnitConsumable;
        }

        protected override RequestSetUnitConsumableNetwork ServerRequestParams()
        {
            int amount = Params.Amount;
            // Zero means the amount is filled in automatically: the consumable level item leads to
            // its consumable, whose default stack size caps the amount.
            if(Params.Amount == 0)
		    {
		        IConsumablelevelItemNodeVO consumableLevelItemNodeVo = StaticDataService.GetConsumableLevelItem(Params.ConsumableLevelId);
                IConsumableItemNodeVO consumableItemNodeVo = StaticDataService.GetConsumableItem(consumableLevelItemNodeVo.ConsumableId);
                int defaultStackSize = consumableItemNodeVo.DefaultStackSize;
                int amountInInventory = (int) PlayerInventoryService.GetItemAmountFromInventory(Params.ConsumableLevelId);
                
                //Use all of what's left from the inventory or the whole stack
                amount  = amountInInventory >= defaultStackSize ? defaultStackSize : amountInInventory;
		    }
            
            return new RequestSetUnitConsumableNetwork
            {
				Amount = amount,
				ConsumableLevelId = Params.ConsumableLevelId,
				UnitId = Params.UnitEntityId,
            };
        }
        
        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
			// A zero amount passes because it selects the automatic amount. Negative amounts and
			// non-positive consumable or unit ids fail, and requestStatus is not set.
			if(Params.Amount < 0 || Params.ConsumableLevelId <= 0 || Params.UnitEntityId <= 0)
                return false;
            return true;
        }

        protected override void OnSuccessfulResponse(ResponseSetUnitConsumableNetwork message, EquipConsumableConfirmVO confirmVo)
		{
			if (confirmVo == null)
                confirmVo = new EquipConsumableConfirmVO();

            // The unit is fetched by id at response time and converted, using the static data and
            // formula services, into the info stored on the confirm object.
            var updatedUnitEntity = GameEntityService.GetUnitById(Params.UnitEntityId);
		    confirmVo.UpdatedUnit = UnitUtils.GetUnitInfo(updatedUnitEntity, GameEntityService, StaticDataService, FormulaService);
		    confirmVo.PlayerInventoryList = PlayerInventoryService.GetAllItemsFromPlayerInventory();
		}


        #endregion
    }
}
