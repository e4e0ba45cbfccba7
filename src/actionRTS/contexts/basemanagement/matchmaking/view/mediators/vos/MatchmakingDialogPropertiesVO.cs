/*
 * Screen properties with no data for the matchmaking dialog; their arrival triggers a ranking
 * request.
 */
using com.elroria.actionRTS.ui.vos;

namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.mediators.vos
{
	public class MatchmakingDialogPropertiesVO : IScreenPropertiesVO
	{
	}
}
