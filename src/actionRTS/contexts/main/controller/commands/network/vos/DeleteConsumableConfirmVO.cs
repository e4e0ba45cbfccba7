/*
 * Holds an Amount and an XmlId as plain data, with no logic.
 */
using com.elroria.actionRTS.contexts.main.controller.utils;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network.vos
{
	public class DeleteConsumableConfirmVO
	{
		public int Amount
		{
			get;
			set;
		}

		public int XmlId
		{
			get;
			set;
		}
	}
}
