/*
 * Lists the base's slot ids and looks up a slot model by id.
 */
using System.Collections.Generic;

namespace com.elroria.actionRTS.contexts.main.model.playerBase
{
	public interface IPlayerBaseModel
	{
		List<int> GetSlotsIDs();

		IPlayerBaseSlotModel GetSlot(int id);
	}
}
