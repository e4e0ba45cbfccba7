/*
 * Sends one external log record to Splunk under event "3000" with sub-id "3005" when the
 * connection is lost, with the injected DisconnectReason added to the text.
 */
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using com.elroria.network.enums;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
namespace com.elroria.actionRTS.contexts.main.controller.commands.dallaBex
{
	public class TrackClientDisconnectedCommand : Command
	{
		[Inject]
		public DisconnectReason Reason
		{
			// The getter is private, so outside code can only set the reason.
			private get;
			set;
		}

		public override void Execute()
		{
			ExtLogVO extLogVO = new ExtLogVO("3000", "3005", "Connection was lost! Reason: " + this.Reason);
			GGLog.LogToSplunk(extLogVO);
		}
	}
}
