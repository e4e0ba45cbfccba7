/*
 * Periodic keep-alive command for a logged-in client: ValidateAction adds the injected ElapsedTime
 * to a static total and allows a PingPong request once it reaches 60, but not while the previous
 * reply is pending.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using strange.extensions.command.impl;
using com.elroria.network.enums;
using com.elroria.ggLog;
using com.elroria.dallaBex;
using com.elroria.network.protobuf;


namespace com.elroria.dallaBex.controller.commands
{
	public class PingPongCommand : SyncServerCommand<EmptyRequestIdNetwork, EmptyRequestIdNetwork>
	{
		const int PING_PONG_INTERVAL = 60;
		/// <summary>
		/// Static so the pending flag and the time total survive across command instances;
		/// HandleResponse clears the flag.
		/// </summary>
		private static bool WaitingForServerResponse = false;
		private bool PingPongSent = false;

		[Inject]
        public int ElapsedTime { get; set; }

		private static int CurrentTime = 0;
		
		protected override DallaBexState RequiredNetworkState()
		{
			return DallaBexState.LoggedIn;
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand ()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.PingPong;
		}

		protected override EmptyRequestIdNetwork ServerRequestParams ()
		{
			PingPongSent = true;
			WaitingForServerResponse = true;
			return new EmptyRequestIdNetwork {
				CommandName = "PingPong"
			};
		}

		protected override bool ValidateAction()
		{
			// While a reply is pending, elapsed time is not added to the total.
			if (WaitingForServerResponse)
				return false;

			CurrentTime += ElapsedTime;
			if (CurrentTime >= PING_PONG_INTERVAL)
			{
				// Subtracting keeps the overshoot, e.g. a total of 65 leaves 5 toward the next
				// ping.
				CurrentTime -= PING_PONG_INTERVAL;
				return true;
			}
			return false;
		}

        protected override void HandleResponse(ServerCommandStatus status, EmptyRequestIdNetwork message)
		{
			// Only an instance that built the request clears the pending flag.
			if (PingPongSent)
				WaitingForServerResponse = false;
        }
	}
}
