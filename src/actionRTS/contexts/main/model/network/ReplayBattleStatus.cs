/*
 * Outcome of a replayed battle; members take values 0 to 3 in declaration order, so WON is the
 * default.
 */
using System;

namespace com.elroria.actionRTS.contexts.main.model.network
{
	[Serializable]
	public enum ReplayBattleStatus
	{
		WON,
		LOST,
		RETREAT,
		INVALID
	}
}
