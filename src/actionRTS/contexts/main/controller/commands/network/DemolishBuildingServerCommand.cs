/*
 * Demolishes the building in one base slot. Validation only checks that the slot id is not
 * negative. Server status codes are mapped to command statuses, with a dedicated case for refusing
 * to remove the last resource building. On success the slot and its building are captured for the
 * confirm object, and the building's entity is removed from the player's base list and from the
 * game entity service. The slot is then cleared in the player base service.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	using com.elroria.actionRTS.contexts.main.controller.commands.network.vos;
	using com.elroria.actionRTS.contexts.main.controller.services;
	using com.elroria.actionRTS.contexts.main.controller.signals.server;
	using com.elroria.actionRTS.contexts.main.controller.utils;
	using com.elroria.actionRTS.contexts.main.model.playerBase;
	using com.elroria.actionRTS.entities;
	using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
	using Gen.Com.Elroria.Rts.Commands.Requests.Base;

	public class DemolishBuildingServerCommand : ConfirmActionSyncServerCommand<RequestDemolishBuildingNetwork, ResponseDemolishBuildingNetwork, DemolishBuildingConfirmSignal, DemolishBuildingConfirmVO>
    {
        #region injected objects
        [Inject]
        public int SlotId { get; set; }
		
		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public IPlayerBaseService PlayerBaseService { get; set; }
        #endregion

        #region implemented abstract members of Command

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
        {
            return DataNetworkCommandNetwork.DataNetworkCommandType.DemolishBuilding;
        }

        protected override RequestDemolishBuildingNetwork ServerRequestParams()
        {
            return new RequestDemolishBuildingNetwork
            {
                SlotId = SlotId,
            };
        }
        
        protected override bool ValidateAction(ref CommandStatusEnum requestStatus)
        {
            // Slot 0 is accepted; only negative ids fail.
            return SlotId >= 0;
        }

        protected override CommandStatusEnum MapServerError(Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType)
        {
            var status = CommandStatusEnum.Failed;
            // OK maps to Success and LAST_RESOURCE_BUILDING to NoResourceProductionBuildingsLeft;
            // every other code keeps the Failed default.
            switch (dataStatusCodeType)
            {
                case Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType.OK:
                    status = CommandStatusEnum.Success;
                    break;
                
                //specific warlands errors
                case Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType.LAST_RESOURCE_BUILDING:
                    status = CommandStatusEnum.NoResourceProductionBuildingsLeft;
                    break;
            }
            return status;
        }

        protected override void OnSuccessfulResponse(ResponseDemolishBuildingNetwork message, DemolishBuildingConfirmVO confirmVo)
		{
			confirmVo = confirmVo ?? new DemolishBuildingConfirmVO();
            
			// Slot and building are read before RemoveBuildingFromSlot at the end, so the confirm
			// object still references the building being removed.
			IPlayerBaseSlotModel slot = PlayerBaseService.GetSlotByID(SlotId);
			confirmVo.SlotModel = slot;
		    
			IPlayerBaseBuildingModel buildingModel = slot?.Building;
            
			confirmVo.BuildingModel = buildingModel;

			// For an empty slot only the slot clearing below runs.
			if (buildingModel != null)
			{
				PlayerBaseEntity playerBase = GameEntityService.GetOwnPlayer().PlayerBase;
				
				// The entity is matched by slot id in the player's own base. Both the list entry
				// and the entity registered under the model's token are removed.
				BuildingEntity buildingEntity = playerBase.Buildings.Find((building) => building.SlotId == SlotId);
				playerBase.Buildings.Remove(buildingEntity);
				GameEntityService.RemoveGameEntity(buildingModel.ModelUniqueId.EntityToken);
			}

			PlayerBaseService.RemoveBuildingFromSlot(SlotId);
		} 
        #endregion
    }
}
