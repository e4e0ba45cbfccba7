/*
 * Holds the shop's package list. The constructor sets it to an empty list, so it is not null
 * unless reassigned.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.itemshop
{
    public class ItemShopModel : IItemShopModel
    {
        public ItemShopModel()
        {
            ItemShopPackageList = new List<IItemShopPackageModel>();
        }

        public List<IItemShopPackageModel> ItemShopPackageList { get; set; }
    }
}
