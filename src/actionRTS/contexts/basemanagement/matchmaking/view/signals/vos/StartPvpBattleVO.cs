/*
 * Data for starting a PvP battle: the battle id, building mappings, the DefenseMapXmlId and how
 * many units are allowed.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.vos
{
	public class StartPvpBattleVO
	{
		public int BattleId { get; set; }
		public List<PvpBuildingMappingVO> BuildingMappings { get; set; }
		public int DefenseMapXmlId { get; set; }
		public int AllowedUnitAmount { get; set; }
	}
}
