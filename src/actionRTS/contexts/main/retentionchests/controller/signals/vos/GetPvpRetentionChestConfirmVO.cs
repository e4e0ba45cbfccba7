/*
 * PvP chest state handed to the view: current against required stars, the rewards, and a start and
 * finish time whose span is zero once the chest was received.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos
{
	public class GetPvpRetentionChestConfirmVO
	{
		public int CurrentValue { get; set; }
		public float FinishTime { get; set; }
		public int RequiredValue { get; set; }
		public IList<RewardVO> Rewards { get; set; }
		public float StartTime { get; set; }
	}
}
