/*
 * Building placement for one slot of a PvP defense map: slot, building level id, rotation and
 * final inventory values, where each value is an id paired with a double.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos
{
	public class PvpBuildingMappingVO
	{
		public int SlotId { get; set; }
		public int BuildingLevelXmlId { get; set; }
		public int Rotation { get; set; }
		public List<InventoryValueVO> FinalValues { get; set; }
	}

	public class InventoryValueVO
	{
		public int XmlId { get; set; }
		public double Value { get; set; }
	}
}
