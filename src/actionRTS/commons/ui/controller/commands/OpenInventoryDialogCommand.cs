/*
 * Opens the inventory dialog in the foreground with the player's consumable items, converted to
 * display items shown as icon and amount. Items of other kinds, and consumables for which the
 * conversion returns null, are left out. An inventory with none of them still opens the dialog,
 * with an empty list.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.utils.enums;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.utils;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;

namespace com.elroria.actionRTS.commons.ui.controller.commands
{
    public class OpenInventoryDialogCommand : Command
    {
        public OpenInventoryDialogCommand()
        {
        }

        [Inject]
        public OpenDialogSignal OpenDialogSignal { get; set; }

        [Inject]
        public IPlayerInventoryService PlayerInventoryService { get; set; }

        public override void Execute()
        {
            OpenDialogVO openDialogVO = new OpenDialogVO(new ScreenIdentifier("InventoryDialog", "Default"),
                       new InventoryDialogPropertiesVO
                       {
                           ItemList = GetInventoryList()
                       });

            OpenDialogSignal.Dispatch(openDialogVO, DialogPriority.ForceForeground);
        }

        /// <summary>
        /// Walks the inventory in order, so the result keeps the order the service returned.
        /// </summary>
        private List<ConsumableItemVO> GetInventoryList()
        {
            List<IPlayerInventoryItemVO> playerInventoryItems = PlayerInventoryService.GetAllItemsFromPlayerInventory();
            List<ConsumableItemVO> consumableVOList = new List<ConsumableItemVO>();

            for (int i = 0; i < playerInventoryItems.Count; i++)
            {
                // The as-cast yields null for non-consumable entries, which then skip conversion
                // and are dropped.
                PlayerInventoryConsumableItemVO playerConsumableItemVO = playerInventoryItems[i] as PlayerInventoryConsumableItemVO;
                ConsumableItemVO createConsumableVO = null;

                if (playerConsumableItemVO != null)
                {
                    createConsumableVO = ConsumableUtils.CreateConsumableVoFromPlayerConsumableItem(playerConsumableItemVO);
                }

                if (createConsumableVO != null)
                {
                    // Every kept item is set to show icon and amount, whatever view state the
                    // conversion gave it.
                    createConsumableVO.ItemViewStateEnum = ConsumableItemViewStateEnum.IconAndAmount;

                    consumableVOList.Add(createConsumableVO);
                }
            }

            return consumableVOList;
        }
    }
}
