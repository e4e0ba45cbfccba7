/*
 * Gives a player's storage entity its inventory as maps from item id to amount, either all items
 * or only those of one PackageType. Each inventory id is kept only if GetIntValue gives a positive
 * amount. When filtering, the id is looked up in the BalancingModel passed at construction:
 * package items are typed by their own Type string, and consumable level items by the SlotType of
 * the consumable they point to.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.balancing.gen;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.gameEntity;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.vos.balancing.items;

namespace com.elroria.actionRTS.entities
{
    public class PlayerStorageEntity : AGameEntity
    {
        private BalancingModel _balancingModel;
        private List<IPackageItemNodeVO> allBalancingPackageNodeList;
        private List<IConsumablelevelItemNodeVO> allBalancingConsumableLevelItemsList;

        public PlayerStorageEntity(IGameEntityToken gameEntityToken, BalancingModel balancingModel) : base(gameEntityToken)
        {
            _balancingModel = balancingModel;
            
            allBalancingPackageNodeList = balancingModel.GetItemsByIdMask<IPackageItemNodeVO>(100000031);
            
            // A null result is replaced by an empty list, so both lists are non-null once the
            // constructor returns.
            if (allBalancingPackageNodeList == null)
            {
                allBalancingPackageNodeList = new List<IPackageItemNodeVO>();
            }
            
            allBalancingConsumableLevelItemsList = balancingModel.GetItemsByIdMask<IConsumablelevelItemNodeVO>(100000019);
            
            if (allBalancingConsumableLevelItemsList == null)
            {
                allBalancingConsumableLevelItemsList = new List<IConsumablelevelItemNodeVO>();
            }
        }

        /// <summary>
        /// Items whose VO is neither a package node nor a consumable level node are left out,
        /// whatever their amount.
        /// </summary>
        public Dictionary<int, int> GetInventoryItemsOfType(PackageType type)
        {
            Dictionary<int, int> invItemsByType = new Dictionary<int, int>();
            
            List<int> itemIDs = Inventory.GetAllItemIDs();	
	        for (int i = 0; i < itemIDs.Count; i++)
	        {
                int itemValue = GetIntValue(itemIDs[i]);
                if (itemValue > 0)
                {
					IItemNodeVO itemVO = _balancingModel.GetItemVO(itemIDs[i]);
					bool isExpectedType = false;

					if(itemVO is IPackageItemNodeVO)
					{
                    	PackageType itemType = BalancingNamesConverter.GetPackageTypeForString((itemVO as IPackageItemNodeVO).Type);
						
						if(itemType == type)
							isExpectedType = true;
					}
					else if(itemVO is IConsumablelevelItemNodeVO)
					{
						// A consumable level node carries no slot type itself; the type comes from
						// the consumable node that its ConsumableId references.
						IConsumableItemNodeVO consumableItemNode = _balancingModel.GetItemVO( (itemVO as IConsumablelevelItemNodeVO).ConsumableId) as IConsumableItemNodeVO;
                    	PackageType itemType = BalancingNamesConverter.GetPackageTypeForString(consumableItemNode.SlotType);
						
						if(itemType == type)
							isExpectedType = true;
					}

					if(isExpectedType)
                    	invItemsByType.Add(itemIDs[i], itemValue);
                }
	        }            
            
            return invItemsByType;
        }

        /// <summary>
        /// Same walk without the type check: an inventory of {A: 3, B: 0} yields {A: 3}.
        /// </summary>
        public Dictionary<int, int> GetAllInventoryItems()
        {
            Dictionary<int, int> invItems = new Dictionary<int, int>();
            
            List<int> itemIDs = Inventory.GetAllItemIDs();	
	        for (int i = 0; i < itemIDs.Count; i++)
	        {
                int itemValue = GetIntValue(itemIDs[i]);
                if (itemValue > 0)
                {
                    invItems.Add(itemIDs[i], itemValue);
                }
	        }            
            
            return invItems;
        }

        /// <summary>
        /// Unlike the two map methods, this returns the raw value, so zero or negative amounts come
        /// back unchanged.
        /// </summary>
        public int GetInventoryAmountOfItem(int packageId)
        {
            return GetIntValue(packageId);
        }
    }
}
