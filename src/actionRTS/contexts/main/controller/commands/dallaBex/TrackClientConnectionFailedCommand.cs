/*
 * Reports a failed server connection in two ways: it dispatches the "ERROR_SERVER_CONNECT" funnel
 * step, then sends an external log record to Splunk built from the injected ConnectionError.
 */
using com.elroria.Tracking.signals;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using Core.Net;
using strange.extensions.command.impl;
using strange.extensions.injector.api;
namespace com.elroria.actionRTS.contexts.main.controller.commands.dallaBex
{
	public class TrackClientConnectionFailedCommand : Command
	{
		[Inject]
		public ConnectionError ConnectionError
		{
			get;
			set;
		}

		[Inject]
		public TrackClientFunnelSignal TrackClientFunnelSignal
		{
			get;
			set;
		}

		public override void Execute()
		{
			this.TrackClientFunnelSignal.Dispatch("ERROR_SERVER_CONNECT");
			// The sub-id depends only on whether the error code equals
			// SocketConnectionErrors.TIME_OUT: "3002" for a time-out, "3003" for anything else,
			// under event "3000"; the text joins the code and message after "Connection failed: ".
			ExtLogVO extLogVO = new ExtLogVO("3000", (this.ConnectionError.code != SocketConnectionErrors.TIME_OUT) ? "3003" : "3002", "Connection failed: " + this.ConnectionError.code + ": " + this.ConnectionError.message);
			GGLog.LogToSplunk(extLogVO);
		}
	}
}
