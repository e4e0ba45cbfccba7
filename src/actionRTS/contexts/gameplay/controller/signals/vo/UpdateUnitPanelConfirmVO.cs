/*
 * Payload of UpdateUnitPanelConfirmSignal as public fields; Units stays null until a sender
 * assigns it.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals.vo
{
	public class UpdateUnitPanelConfirmVO
	{
		public List<IUnitModel> Units;

		public bool SpawnLimitReached;
	}
}
