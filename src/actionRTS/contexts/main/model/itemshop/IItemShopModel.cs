/*
 * Exposes the item shop's contents as a list of package models.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.itemshop
{
	public interface IItemShopModel
	{
		List<IItemShopPackageModel> ItemShopPackageList { get; }
	}
}
