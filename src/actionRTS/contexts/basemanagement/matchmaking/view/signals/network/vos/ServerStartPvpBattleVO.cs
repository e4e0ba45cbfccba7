/*
 * Plain data holder with a battle id and an allowed unit amount.
 */
namespace com.elroria.actionRTS.contexts.basemanagement.matchmaking.view.signals.network.vos
{
	public class ServerStartPvpBattleVO
	{
		public int BattleId { get; set; }
		public int AllowedUnitAmount { get; set; }
	}
}
