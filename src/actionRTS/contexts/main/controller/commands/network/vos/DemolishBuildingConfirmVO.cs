/*
 * Holds the slot model and building model that a demolish-building confirmation passes along.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.model.playerBase;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network.vos
{
	public class DemolishBuildingConfirmVO
	{
		public IPlayerBaseSlotModel SlotModel
		{
			get;
			set;
		}

		public IPlayerBaseBuildingModel BuildingModel
		{
			get;
			set;
		}
	}
}
