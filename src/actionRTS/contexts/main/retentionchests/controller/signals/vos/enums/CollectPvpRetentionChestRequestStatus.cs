/*
 * Result of a PvP retention chest collect request; None is 0, the default.
 */
namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos.enums
{
	public enum CollectPvpRetentionChestRequestStatus
	{
		None,
		Ok,
		Failed,
		NotCollectible
	}
}
