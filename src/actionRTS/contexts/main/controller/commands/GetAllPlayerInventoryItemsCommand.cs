/*
 * Answers a request for the player's inventory by dispatching everything the inventory service
 * returns on the confirm signal.
 */
using com.elroria.actionRTS.contexts.main.controller.services;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.contexts.main.controller.commands
{
	public class GetAllPlayerInventoryItemsCommand : Command
	{
        [Inject]
        public IPlayerInventoryService PlayerInventoryService { get; set; }

        [Inject]
        public GetAllPlayerInventoryItemsConfirmSignal GetAllPlayerInventoryItemsConfirmSignal { get; set; }
        
		public GetAllPlayerInventoryItemsCommand()
		{

		}

		public override void Execute()
		{
            // The service result is passed along unchanged, with no wrapping VO.
            GetAllPlayerInventoryItemsConfirmSignal.Dispatch(PlayerInventoryService.GetAllItemsFromPlayerInventory());
        }
	}
}
