/*
 * Builds an entity's inventory from the definition registered for its type. Items come from the
 * type's top-level categories, then from each group category's listed items. Where a group names
 * an ID mask, every item ID the balancing model returns for that mask is added too. Own
 * inventories then get intervals attached to intervalled items, and last, per-item and per-group
 * limits are registered. Concrete subclasses fill the definition map through
 * AddInventoryDefinition.
 */
using System.Collections.Generic;
using com.elroria.gameEntity.model;
using com.elroria.gameEntity.model.items;
using com.elroria.gameEntity.model.items.components;
using com.elroria.gameEntity.vos.balancing.entities;
using com.elroria.gameEntity.vos.balancing.items;
using com.elroria.gameEntity.helpers;

namespace com.elroria.gameEntity.entities.factories
{
    public abstract class AInventoryFactory
    {

        /// <summary>
        /// Maps an entity type to its inventory definition; lookups use the indexer, so an
        /// unregistered type throws KeyNotFoundException.
        /// </summary>
        protected readonly Dictionary<int, IInventoryVO> inventories;

        #region Injections

        [Inject]
        public BalancingModel BalancingModel { get; set; }

        [Inject]
        public ItemFactory ItemFactory { get; set; }

        [Inject]
        public IntervalFactory IntervalFactory { get; set; }

        #endregion

        protected AInventoryFactory()
        {
            inventories = new Dictionary<int, IInventoryVO>();
        }

        public Inventory Create(int type, bool isOwn)
        {
            Inventory inventory = new Inventory(BalancingModel);
            CreateItems(inventory, type, isOwn);
			// Only own inventories get intervals; ItemFactory builds intervalled items only when
			// isOwn is true.
			if(isOwn)
			{
				CreateIntervals(inventory);
			}

            CreateLimits(inventory, type);

            return inventory;
        }

		void CreateIntervals(Inventory inventory)
		{
			for (int i = 0; i < inventory.GetAllItemIDs().Count; i++)
			{
				int itemId = inventory.GetAllItemIDs()[i];
				InventoryItem inventoryItem = inventory.GetItem(itemId);
				// An item gets an Interval only if the property that drives its interval also
				// exists in this inventory.
				if (inventoryItem is IntervalledPropertyItem && inventory.HasItem((inventoryItem as IntervalledPropertyItem).IntervalPropertyId))
				{
					(inventoryItem as IntervalledPropertyItem).Interval =
						IntervalFactory.Create(inventory, itemId, (inventoryItem as IntervalledPropertyItem).IntervalPropertyId);
				}
			}
		}
		
        void CreateItems(Inventory inventory, int type, bool isOwn)
        {
            for (int i = 0; i < inventories[type].Categories.Count; i++)
            {
                ICategoryVO c = inventories[type].Categories[i];
                InventoryItem inventoryItem = GenerateItemVo(c.ItemId, inventory, isOwn);
                inventory.AddItem(inventoryItem);
            }
			
			CreateSubItems(inventories[type].GroupCategories, inventory, isOwn);
        }

        void CreateSubItems(List<IGroupCategoryVO> groupCategories, Inventory inventory, bool isOwn)
        {
	        for (int i = 0; i < groupCategories.Count; i++)
			{
				IGroupCategoryVO gVo = groupCategories[i];
				//create subitems through subcategoyvo
				for (int j = 0; j < gVo.Categories.Count; j++)
				{
					ICategoryVO c = gVo.Categories[j];
					InventoryItem inventoryItem = GenerateItemVo(c.ItemId, inventory, isOwn);
					inventory.AddItem(inventoryItem);
				}
 
				// An IdMaskID of zero means the group contributes only its listed categories.
				if (gVo.IdMaskID != 0)
				{
					//create subitems through groupcategoyvo
					List<int> propIds = BalancingModel.GetItemIdsByMask(gVo.IdMaskID);
					for (int j = 0; j < propIds.Count; j++)
					{
						int propID = propIds[j];
						InventoryItem inventoryItem = GenerateItemVo(propID, inventory, isOwn);
						inventory.AddItem(inventoryItem);
					}
				}
			}
        }

        /// <summary>
        /// The balancing node for the ID decides, through ItemFactory, which item class is built.
        /// </summary>
        private InventoryItem GenerateItemVo(int id, Inventory inventory, bool isOwn)
        {
            IItemNodeVO vo = BalancingModel.GetItemVO(id);
	        return ItemFactory.Create(vo, inventory, isOwn);
        }

        void CreateLimits(Inventory inventory, int type)
        {
            for (int i = 0; i < inventories[type].Categories.Count; i++)
            {
                ICategoryVO c = inventories[type].Categories[i];
                // A zero property ID means no limit; otherwise the item gets its own Limit from
                // its ID and that property ID.
                if (c.MaxLimitFromPropertyID != 0)
                {
                    inventory.AddLimit(c.ItemId, new Limit(c.ItemId, c.MaxLimitFromPropertyID));
                }
            }
            
            CreateGroupLimits(inventories[type].GroupCategories, inventory);
        }

        /// <summary>
        /// idList is started anew for each group, so a group's shared Limit covers only that
        /// group's items. For example, group A {1,2} and group B {3} give B's limit the list [3].
        /// </summary>
        List<int> CreateGroupLimits(List<IGroupCategoryVO> group, Inventory inventory)
        {
	        // Returns the last group's ID list, or this empty list when there are no groups.
	        List<int> idList = new List<int>();

            for (int i = 0; i < group.Count; i++)
            {
                IGroupCategoryVO gVo = group[i];
                idList = new List<int>();
                for (int j = 0; j < gVo.Categories.Count; j++)
                {
                    ICategoryVO c = gVo.Categories[j];
                    // Only listed categories enter the list, so items added through the group's
                    // mask get no group limit.
                    idList.Add(c.ItemId);
                }

                for (int j = 0; j < idList.Count; j++)
                {
                    int id = idList[j];
                    if (gVo.MaxLimitFromPropertyID != 0)
                    {
                        // Every item of the group gets its own Limit instance, but all of them
                        // hold the same idList.
                        inventory.AddLimit(id, new Limit(idList, gVo.MaxLimitFromPropertyID));
                    }
                }
            }

            return idList;
        }

        /// <summary>
        /// Filters this inventory's item IDs through the mask the balancing model stores under
        /// idMaskId.
        /// </summary>
        IEnumerable<int> GetPropsFromMask(int idMaskId, Inventory inventory)
        {
            return IdMaskHelper.FilterItemsByMask(BalancingModel.GetMask(idMaskId), inventory.GetAllItemIDs());
        }

        #region Abstract

        public abstract void AddInventoryDefinition(IInventoryVO inventory);
        #endregion

    }
}
