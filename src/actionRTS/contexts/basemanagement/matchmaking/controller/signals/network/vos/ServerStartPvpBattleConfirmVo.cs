/*
 * Data needed to start a PvP battle once the server confirms it; the enemy-found mediator copies
 * it field by field into StartPvpBattleVO.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos
{
	public class ServerStartPvpBattleConfirmVo
	{
		public int BattleId { get; set; }
		public int DefenseMapXmlId { get; set; }
		public List<PvpBuildingMappingVO> BuildingMappings { get; set; }
		public int AllowedUnitAmount { get; set; }
	}
}
