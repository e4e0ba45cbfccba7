/*
 * Read-only view of a building placed in a player-base slot, also usable as a context menu item
 * through IContextMenuItemModel. It exposes the building's identity (server key, balancing and
 * building ids, prefab), its slot, level and name, its resource storage or production figures, and
 * its construction state; UnitModel is the only settable member.
 */
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.commons.model;

namespace com.elroria.actionRTS.contexts.main.model.playerBase
{
	public interface IPlayerBaseBuildingModel : IContextMenuItemModel
	{
		ServerEntityKey ModelUniqueId { get; }

		BuildingType Type { get; }

		SlotType SlotType { get; }

		int SlotId { get; }

		int BalancingId { get; }

		string PrefabName { get; }

		int BuildingId { get; }

		bool IsResourceStorage { get; }

		bool IsResourceProducer { get; }

		int ResourceId { get; }

		int ResourceAmount { get; }

		int ResourceLimit { get; }

		float ResourceProductionRate { get; }

		int Level { get; }

		string Name { get; }

		IPlayerBaseConstructionModel Construction { get; }

		IPlayerBaseUnitModel UnitModel { get; set; }
	}
}
