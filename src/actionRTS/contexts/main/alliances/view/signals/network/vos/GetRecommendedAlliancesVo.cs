/*
 * Empty payload; a fresh instance is passed with each recommended-alliances request.
 */
namespace com.elroria.actionRTS.contexts.main.alliances.view.signals.network.vos
{
	public class GetRecommendedAlliancesVo
	{
	}
}
