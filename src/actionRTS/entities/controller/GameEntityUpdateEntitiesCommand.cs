using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.view.signals;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.entities.controller
{
	public class GameEntityUpdateEntitiesCommand : Command
	{
		[Inject]
		public IGameEntityService GameEntityService { get; set; }

		[Inject]
		public List<DataEntityUpdateNetwork> DataEntityUpdate { get; set; }

		[Inject]
        public ResourcesChangedProxySignal ResourcesChangedProxySignal{ get; set; }

		/// <summary>
		/// Applies every update, then dispatches the resource signal at most once, and only if the
		/// own player's inventory touched one of the three listed ids.
		/// </summary>
		public override void Execute()
		{
			List<DataEntityUpdateNetwork> entities = DataEntityUpdate;
			bool foundResourceChange = false;
			
			//we need this for checking whether the update is from the logged in player
			var ownPlayerEntity = GameEntityService.GetOwnPlayer();
			
			//something odd has happened
			if (ownPlayerEntity == null)
			{
				// Without the own player nothing is applied at all, not even updates for other
				// entities.
				return;
			}
			
			for (int i = 0; i < entities.Count; i++)
			{
				var gameEntityUpdateNetwork = entities[i];
				// UpdateEntity runs for every entry whatever the flag says; the flag only skips
				// the inventory scan.
				var gameEntity = GameEntityService.UpdateEntity(gameEntityUpdateNetwork);

				// skip the foundResourceChange flag check if we found already a change in on last inspected update entity
				if (!foundResourceChange)
				{
					//check if we got an update for the player with the soft currency changes
					if (gameEntity.GameEntityToken.EntityId == ownPlayerEntity.GameEntityToken.EntityId)
					{
						for (int j = 0; j < gameEntityUpdateNetwork.InventoryChanges.Count; j++)
						{
							DataDoubleInventoryEntryNetwork inventoryEntry = gameEntityUpdateNetwork.InventoryChanges[j];
                            int inventoryEntryID = inventoryEntry.XmlId;

                            // Dispatch a signal if the updated entity hold soft currency changes.
                            // We need to check if the inventory entry ID refers to a resource
                            switch(inventoryEntryID)
                            {
                                case 101000001:
                                case 101000002:
                                case 101000003:
                                    // The inner loop keeps running after a match, but the outcome
                                    // does not change.
                                    foundResourceChange = true;
                                    break;
                            }
						}
					}
				}
			}
			
			if(foundResourceChange)
                ResourcesChangedProxySignal.Dispatch();
		}
	}
}
