/*
 * Maps server status codes to prepared external log records, each with an event id and a sub-error
 * id, for reporting server errors.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using System.Collections.Generic;
using com.elroria.externalLogging.vos;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network.factories
{
	public class ExternalLogFactory
	{
		/// <summary>
		/// Filled only in the constructor, one entry per registered status code.
		/// </summary>
		protected readonly Dictionary<DataStatusCodeNetwork.DataStatusCodeType, ExtLogVO> logs;

		public ExternalLogFactory()
		{
			this.logs = new Dictionary<DataStatusCodeNetwork.DataStatusCodeType, ExtLogVO>();

			//login + registration error
			Register(DataStatusCodeNetwork.DataStatusCodeType.INVALID_PASSWORD, "4000", "4002");
			Register(DataStatusCodeNetwork.DataStatusCodeType.EMAIL_INVALID, "4000", "4002");

			Register(DataStatusCodeNetwork.DataStatusCodeType.INVALID_INPUT, "3000", "0000");
		}
		/// <summary>
		/// Uses the indexer, so registering a code a second time replaces its earlier entry.
		/// </summary>
		private void Register(DataStatusCodeNetwork.DataStatusCodeType key, string eventID, string subErrorID)
		{
			logs[key] = new ExtLogVO(eventID, subErrorID, string.Empty);
		}

		/// <summary>
		/// For a registered code, the stored record gets the text "command(statusCode)" and is
		/// returned; for an unregistered code, TryGetValue leaves log at its default value, which
		/// is returned.
		/// </summary>
		public ExtLogVO CreateServerErrorLog(DataStatusCodeNetwork.DataStatusCodeType statusCode, string commandName)
		{
			ExtLogVO log;
			if (this.logs.TryGetValue(statusCode, out log))
			{
				log.SetErrorText(commandName + "(" + statusCode + ")");
			}
			return log;
		}
	}
}
