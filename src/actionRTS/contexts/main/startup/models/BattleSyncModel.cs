/*
 * Holds a list of locally stored battle log records; it has no logic of its own.
 */
using com.elroria.actionRTS.contexts.main.model.localData;
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.startup.models
{
	public class BattleSyncModel
	{
		public List<BattleLogLocalData> BattlesToSync;
	}
}
