/*
 * Pairs an enemy entity key with a unit entity key, both default until set.
 */
using com.elroria.actionRTS.contexts.main.model;

namespace com.elroria.actionRTS.contexts.gameplay.view.signals.vo
{
	public class SelectEnemyTargetVO
	{
		public SelectEnemyTargetVO()
		{
		}

		public ServerEntityKey EnemyUniqueId { get; set; }
		public ServerEntityKey UnitUniqueId { get; set; }
	}
}
