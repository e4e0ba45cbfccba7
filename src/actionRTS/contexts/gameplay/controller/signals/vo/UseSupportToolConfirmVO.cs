/*
 * Payload of UseSupportToolConfirmSignal. Unlike the other payload classes here, its constructor
 * creates an empty LogicActionModelList. Senders can therefore add actions without allocating a
 * list, and listeners can iterate it even when no action was recorded.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.enums;
using com.elroria.actionRTS.contexts.gameplay.model.actions;
using com.elroria.actionRTS.contexts.gameplay.model.map.utils;

namespace com.elroria.actionRTS.contexts.gameplay.controller.signals.vo
{
	public class UseSupportToolConfirmVO
	{
		public UseSupportToolConfirmVO()
		{
			LogicActionModelList = new List<LogicActionModel>();
		}

		public bool UseHardCurrency { get; set; }

		public long SupportToolCost { get; set; }

		public long PointsEarned { get; set; }

		public SupportToolUseStatus Status { get; set; }

		public List<LogicActionModel> LogicActionModelList { get; set; }

		public GridIndex SupportToolUsePosition { get; set; }
	}
}
