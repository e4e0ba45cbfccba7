/*
 * Declares the item shop contract: Init, then all packages as an array, or a list narrowed to the
 * current player level.
 */
using com.elroria.actionRTS.contexts.main.model.itemshop;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.controller.services {
    public interface IItemShopService {
        void Init();
        IItemShopPackageModel[] GetAllItemShopPackages();
        List<IItemShopPackageModel> GetItemShopPackagesForCurrentPlayerLevel();
    }
}
