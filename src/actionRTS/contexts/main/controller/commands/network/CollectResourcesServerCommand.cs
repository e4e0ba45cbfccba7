/*
 * Collects produced resources from one base slot. ValidateAction resolves the slot and snapshots
 * the player's fuel and steel. HandleResponse reads both values again after the reply and reports
 * the difference as the collected amounts, together with the new totals and storage capacities,
 * through the confirm signal. The snapshot fields only hold a baseline once ValidateAction has run
 * before HandleResponse.
 */
namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
    using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
    using Gen.Com.Elroria.Rts.Commands.Data;
    using Gen.Com.Elroria.Rts.Commands.Messages.Responses.Base;
    using Gen.Com.Elroria.Rts.Commands.Requests.Base;
    using com.elroria.ggLog;
    using com.elroria.network.enums;
    using com.elroria.actionRTS.contexts.main.controller.services;
    using com.elroria.actionRTS.contexts.main.controller.signals.server;
    using com.elroria.actionRTS.contexts.main.model.playerBase;
    using com.elroria.actionRTS.contexts.main.vos;
    using com.elroria.actionRTS.contexts.main.view.signals;
    
    public class CollectResourcesServerCommand : SyncServerCommand<RequestCollectResourcesNetwork, ResponseCollectResourcesNetwork>
    {
        [Inject]
		public IPlayerBaseService PlayerBaseService { get; set; }
		
		[Inject]
		public CollectResourcesConfirmSignal ConfirmSignal { get; set; }
        
        [Inject]
        public int SlotID { get; set; }
		
		[Inject]
		public IGameEntityService GameEntityService { get; set; }
		
		[Inject]
		public ResourcesChangedProxySignal ResourcesChangedProxySignal { get; set; }
        
		/// <summary>
		/// Slot resolved during validation and passed unchanged into the confirm object; it stays
		/// null if validation never set it.
		/// </summary>
		private IPlayerBaseSlotModel SlotModel { get; set; }
		/// <summary>
		/// Fuel and steel before the request, used as the baseline for the collected amounts.
		/// </summary>
		private long currentFuelAmount;
		private long currentSteelAmount;
        
        #region implemented abstract members of Command

        protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand ()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.CollectResources;
		}

        protected override RequestCollectResourcesNetwork ServerRequestParams()
        {
            return new RequestCollectResourcesNetwork
            {
                SlotId = SlotID
            };
        }
        
        protected override bool ValidateAction()
        {
            SlotModel  = PlayerBaseService.GetSlotByID(SlotID);
            // An unknown slot id fails validation and leaves the snapshots untouched.
            if (SlotModel == null)
		        return false;
                
            currentFuelAmount = GameEntityService.GetOwnPlayer().GetFuel();
            currentSteelAmount = GameEntityService.GetOwnPlayer().GetSteel();
            return true;
        }

        protected override void HandleResponse (ServerCommandStatus status, ResponseCollectResourcesNetwork message)
        {
            if (status == ServerCommandStatus.OK)
		    {
			    // A transport-level OK still counts as a failure when the message is missing or
			    // its status code is not OK. The status is then downgraded to ValidationError and
			    // no resource change is broadcast.
			    if (message != null && message.StatusCode.Value == Gen.Com.Elroria.Rts.Commands.Data.DataStatusCodeNetwork.DataStatusCodeType.OK)
                {
                    ResourcesChangedProxySignal.Dispatch();
                }
                else
                {
                    status = ServerCommandStatus.ValidationError;
                }
            }
            
            GGLog.Log("OnCollectResourcesConfirm: " + status + " SlotdId: " + SlotID, LogMessageType.ServerSync);
            
            // The confirm is dispatched for every status, including failures. Collected amounts
            // are current minus snapshot: fuel 500 before and 650 now gives CollectedFuel 150, and
            // unchanged totals give 0.
            CollectResourceConfirmVO confirmVo = new CollectResourceConfirmVO
			{
				SlotModel = SlotModel,
                CommandStatus = status,
				CollectedFuel = GameEntityService.GetOwnPlayer().GetFuel() - currentFuelAmount,
				CollectedSteel = GameEntityService.GetOwnPlayer().GetSteel() - currentSteelAmount,
				PlayerFuelAmount = GameEntityService.GetOwnPlayer().GetFuel(),
				PlayerSteelAmount = GameEntityService.GetOwnPlayer().GetSteel(),
				BaseFuelStorageCapacity = GameEntityService.GetOwnPlayer().GetFuelStorageCapacity(),
				BaseSteelStorageCapacity  = GameEntityService.GetOwnPlayer().GetSteelStorageCapicity()
			};
			ConfirmSignal.Dispatch(confirmVo);
        }

        #endregion
    }
}
