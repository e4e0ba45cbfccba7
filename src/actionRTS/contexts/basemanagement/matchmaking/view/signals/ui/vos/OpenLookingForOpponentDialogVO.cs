/*
 * Holds the estimated wait copied from the matchmaking confirmation into the waiting-dialog
 * request.
 */
namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.ui.vos
{
	public class OpenLookingForOpponentDialogVO
	{
		public float EstimatedWaitingDuration { get; set; }
	}
}
