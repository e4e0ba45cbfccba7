/*
 * Payload of CreateSupportToolTargetConfirmSignal. AffectedTiles starts null and CenterTile starts
 * at its default value until they are assigned.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals.vo
{
	public class CreateSupportToolTargetConfirmVO
	{
		public CreateSupportToolTargetConfirmVO() 
		{}

		public int SupportToolId { get; set; }

		public GridIndex CenterTile { get; set; }

		public List<GridIndex> AffectedTiles { get; set; }
	}
}
