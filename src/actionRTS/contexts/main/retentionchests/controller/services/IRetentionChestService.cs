/*
 * Exposes a settable PvP restart time and the balancing node for the PvP retention chest.
 */
using com.elroria.actionRTS.balancing.gen.vos;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.services
{
	public interface IRetentionChestService
	{
		float RestartTimePvp { get; set; }
		IPvpretentionchestItemNodeVO GetPvpRetentionChestBalancing();
	}
}
