/*
 * Logs a failed player registration to Splunk as one external log entry with codes 4000/4003. The
 * message carries the server status code when a server response exists and the local status
 * otherwise.
 */
using com.elroria.network.vos;
using strange.extensions.command.impl;
using Gen.Com.Elroria.Rts.Commands.Data;
using com.elroria.Tracking.signals;
using com.elroria.ggLog;
using com.elroria.externalLogging.vos;

namespace com.elroria.actionRTS.contexts.main.controller.commands.dallaBex
{
    public class TrackClientRegistrationFailCommand : Command
    {
		[Inject] public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        [Inject] public NetworkRegisterPlayerConfirmVO vo { get; set; }


        public override void Execute()
        {	 
			// A server response takes precedence. Only without one does the local status describe
			// the failure.
			if(vo.serverResponse != null) {
				ExtLogVO extLogVO = new ExtLogVO("4000", "4003" , "Player not registered! (" + vo.serverResponse.StatusCode.Value + ")");
				GGLog.LogToSplunk(extLogVO);	   

			} else {
				ExtLogVO extLogVO = new ExtLogVO("4000", "4003" , "Player not registered! (" + vo.localStatus + ")");
				GGLog.LogToSplunk(extLogVO);	   

			}  
		}
    }
}
