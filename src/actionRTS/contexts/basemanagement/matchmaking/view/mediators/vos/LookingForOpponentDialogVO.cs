/*
 * Screen properties for the waiting dialog, holding only the estimated wait, which the view counts
 * down in seconds.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos
{
	public class LookingForOpponentDialogVO : IScreenPropertiesVO
	{
		public float EstimatedWaitingDuration { get; set; }
	}
}
