/*
 * Holds an estimated waiting duration together with opponent info.
 */
namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.controller.signals.network.vos
{
	public class GetOldPvpOpponentConfirmVO
	{
		public float EstimatedWaitingDuration { get; set; }
		public PvpOpponentInfoReceivedVO PvpOpponentInfo { get; set; }
	}
}
