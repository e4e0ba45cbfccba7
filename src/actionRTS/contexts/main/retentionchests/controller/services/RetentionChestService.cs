/*
 * Holds the PvP retention chest restart time that is shared between commands, and looks up the PvP
 * chest balancing entry.
 */
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.gameEntity.model;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.services
{
	public class RetentionChestService : IRetentionChestService
	{
		[Inject]
		public BalancingModel BalancingModel { get; set; }

		public float RestartTimePvp { get; set; }

		/// <summary>
		/// Fetches the balancing entry by a fixed item id; the caller in the server command treats
		/// a null result as missing balancing.
		/// </summary>
		public IPvpretentionchestItemNodeVO GetPvpRetentionChestBalancing()
		{
			return BalancingModel.GetItemVO<IPvpretentionchestItemNodeVO>(132000000);
		}
	}
}
