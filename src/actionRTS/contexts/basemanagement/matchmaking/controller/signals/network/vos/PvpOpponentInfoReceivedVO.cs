/*
 * Opponent info for one found battle: its id, its rewards and the enemy's player info, whose unit
 * cap is used by the enemy-found dialog. ToString puts all three on one line, showing the list and
 * the player info through their own ToString.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.common.view.mediators.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos
{
	public class PvpOpponentInfoReceivedVO
	{
		public int BattleId { get; set; }
		public List<RewardVO> Rewards { get; set; }
		public PlayerInfoVO EnemyInfo { get; set; }

		public override string ToString()
		{
			return string.Format("BattleId: {0}, Rewards: {1}, EnemyInfo: {2}", BattleId, Rewards, EnemyInfo);
		}
	}
}
