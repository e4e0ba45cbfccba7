/*
 * Result of a find-opponent request: the estimated wait, and the cost list that is searched when
 * resources are short.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos
{
	public class FindPvpOpponentConfirmVo
	{
		public float EstimatedWaitingDuration { get; set; }
		public List<CostInfoPropertiesVO> Costs;
	}
}
