/*
 * Declares the player inventory contract, where items are looked up by integer XML id and packages
 * by package id, with a seen state set per package.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.vos;

using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IPlayerInventoryService {

        void Init();

        // Get functions
        float GetItemAmountFromInventory(int itemXmlId);

        bool IsItemInPlayerInventory(int itemXmlId);

        List<IPlayerInventoryItemVO> GetAllItemsFromPlayerInventory();

        List<IPlayerInventoryItemVO> GetItemsFromPlayerInventoryOfType(PackageType type);

        /// <summary>
        /// Returns XML ids, not item VOs, of unseen unit XP items.
        /// </summary>
        List<int> GetUnseenUnitXpItemIds();

        void SetPackageSeen(int packageId, bool seen);

        void PackageUsed(int packageId);
    }
}
