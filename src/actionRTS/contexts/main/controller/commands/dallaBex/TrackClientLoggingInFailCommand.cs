/*
 * Writes one external log entry to Splunk describing why a player login failed, based on the
 * injected login confirmation. The server response is checked first, then the server error
 * response, then the local status. The first of these that is present decides the entry's codes
 * and message.
 */
using com.elroria.network.vos;
using com.elroria.network.enums;
using strange.extensions.command.impl;
using Gen.Com.Elroria.Rts.Commands.Data;
using com.elroria.Tracking.signals;
using com.elroria.ggLog;
using com.elroria.externalLogging.vos;

namespace com.elroria.actionRTS.contexts.main.controller.commands.dallaBex
{
    public class TrackClientLoggingInFailCommand : Command
    {
		[Inject] public TrackClientFunnelSignal TrackClientFunnelSignal { get; set; }

        [Inject] public NetworkLoginConfirmVO vo { get; set; }


        public override void Execute()
        {
			// When serverResponse is set, serverErrorResponse and localStatus are ignored. A
			// status code other than the two matched below logs nothing.
			if(vo.serverResponse != null) {
				
                if(vo.serverResponse.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.INVALID_PLAYER_LOGIN) 
				{
					// Every entry uses category 4000. The second code separates the invalid player
					// login case (4001) from the invalid password case (4002), and the status
					// value is appended to the message.
					ExtLogVO extLogVO = new ExtLogVO("4000", "4001" , "Player not logged in! (" + vo.serverResponse.StatusCode.Value + ")");
					GGLog.LogToSplunk(extLogVO);	   	
					
                }else if(vo.serverResponse.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.INVALID_PASSWORD) {
					ExtLogVO extLogVO = new ExtLogVO("4000", "4002" , "Player not logged in! (" + vo.serverResponse.StatusCode.Value + ")");
					GGLog.LogToSplunk(extLogVO);	  
                }
				
			} else if(vo.serverErrorResponse != null) {
				 
                if(vo.serverErrorResponse.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.INVALID_PLAYER_LOGIN) 
				{
					ExtLogVO extLogVO = new ExtLogVO("4000", "4001" , "Player not logged in! (" + vo.serverErrorResponse.StatusCode.Value + ")");
					GGLog.LogToSplunk(extLogVO);	   	
					
                }else if(vo.serverErrorResponse.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.INVALID_PASSWORD) {
					ExtLogVO extLogVO = new ExtLogVO("4000", "4002" , "Player not logged in! (" + vo.serverErrorResponse.StatusCode.Value + ")");
					GGLog.LogToSplunk(extLogVO);	  
                }

			} else if(vo.localStatus == ServerCommandStatus.Timeout) {
				// Reached only when neither response object exists. A timeout gets code 3002, and
				// any other local status falls through to the 3003 branch.
				ExtLogVO extLogVO = new ExtLogVO("4000", "3002" , "Player not logged in! (" + vo.localStatus + ")");
				GGLog.LogToSplunk(extLogVO);	
			}else {
				ExtLogVO extLogVO = new ExtLogVO("4000", "3003" , "Player not logged in! (" + vo.localStatus + ")");
				GGLog.LogToSplunk(extLogVO);
			}
		}
    }
}
