/*
 * Carries what the enemy-found dialog needs: the opponent and battle info, a unit list, how many
 * units are allowed and the costs of restarting matchmaking.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.commons.ui.vos;
using com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos;
using com.elroria.actionRTS.contexts.main.vos;
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos
{
	public class EnemyFoundDialogPropertiesVO : IScreenPropertiesVO
	{
		public PvpOpponentInfoReceivedVO BattleInfo { get; set; }
		public List<UnitInfoVO> UnitInfoList { get; set; }
		public int AllowedUnitAmount { get; set; }
		public List<CostInfoPropertiesVO> RestartMatchmakingCosts { get; set; }
	}
}
