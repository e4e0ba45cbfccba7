/*
 * Holds the updated unit info and the player inventory list for an equip-consumable confirmation.
 */
using System.Collections.Generic;

using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network.vos
{
	public class EquipConsumableConfirmVO
	{
		public UnitInfoVO UpdatedUnit
		{
			get;
			set;
		}

		public List<IPlayerInventoryItemVO> PlayerInventoryList
		{
			get;
			set;
		}
	}
}
