/*
 * Sends a list of server requests one at a time, waiting for each response before the next goes
 * out. Execute checks login, validation and that there is something to send, gives every request a
 * fresh id, sends the first and retains the command. Each response comes back through
 * InterceptionCallback, which dispatches entity updates before or after the subclass's
 * HandleResponse, then either advances currentRequestIndex and sends the next request or releases
 * the command. The release happens once the index passes the last request or HandleResponse
 * returns false.
 */
namespace Extensions.External.DallaBex.messageHandling.controller.commands.@base.legacy {
	using System.Collections.Generic;
	using System.Reflection;
	using Gen.Com.Elroria.Rts.Commands.Data;
	using Gen.Com.Elroria.Warlands.Protocol.Data;
	using com.elroria.actionRTS.contexts.main.controller.enums;
	using com.elroria.actionRTS.entities.signals;
	using com.elroria.dallaBex;
	using com.elroria.network.enums;
	using com.elroria.network.messageInterception;
	using com.elroria.network.messageInterception.enums;
	using com.elroria.network.messageInterception.signals;
	using com.elroria.network.messageInterception.utils;
	using Extensions.External.DallaBex.messageHandling.signals;
	using SilentOrbit.ProtocolBuffers;
	using strange.extensions.command.impl;

	/// <summary>
	/// TProtobufRequest must expose a settable RequestId, which Execute overwrites;
	/// TProtobufResponse needs a parameterless constructor and is the type
	/// IsTheExpectedResponseType checks for.
	/// </summary>
	public abstract class AMultipleServerActionsCommand<TProtobufRequest, TProtobufResponse> : Command, IInterceptionReceiverCommand
		where TProtobufRequest : class, IProtoBuf, IServerParam
		where TProtobufResponse : class, IProtoBuf, IServerParam, new() {
		private List<TProtobufRequest> requestsToSend;
		private int currentRequestIndex;

		public abstract DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand();

		public abstract List<TProtobufRequest> ServerRequestParams();

		public abstract bool ValidateAction();

		public abstract bool HandleResponse(ServerCommandStatus status, TProtobufResponse message);

		[Inject]
		public RegisterServerMessageInterceptionSignal InterceptionRegisterSignal { get; set; }

		[Inject]
		public IDallaBex DallaBex { get; set; }

		[Inject]
		public SendServerMessageSignal SendServerMessageSignal { get; set; }

		[Inject]
		public GameEntityUpdateEntitiesSignal UpdateGameEntitiesResponseSignal { get; set; }

		protected virtual EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy {
			// PreProcess dispatches a response's entity updates before HandleResponse sees it; a
			// subclass returning PostProcess gets them dispatched afterwards.
			get { return EntityUpdatesHandlingStrategy.PreProcess; }
		}

		public sealed override void Execute() {
			// Each early exit reports through HandleResponse with a null message and returns
			// before Retain, so nothing is sent and no release is needed.
			if(!this.DallaBex.IsLoggedIn()) {
				this.HandleResponse(ServerCommandStatus.Disconnected, null);
				return;
			}

			if(!this.ValidateAction()) {
				this.HandleResponse(ServerCommandStatus.ValidationError, null);
				return;
			}

			// A null or empty list ends the command with NothingToSend.
			this.requestsToSend = this.ServerRequestParams();
			if(this.requestsToSend == null || this.requestsToSend.Count < 1) {
				this.HandleResponse(ServerCommandStatus.NothingToSend, null);
				return;
			}

			// Every request gets a fresh id from the shared counter, replacing any value the
			// subclass set; for three requests with the counter at 7 they receive 7, 8 and 9.
			for(int i = 0; i < this.requestsToSend.Count; i++) {
				TProtobufRequest request = this.requestsToSend[i];
				request.RequestId = RequestIdGenerator.GetUniqueRequestID();
			}

			this.SendNextServerMessage();
			// Keeps the command alive while responses are outstanding; the matching Release comes
			// when the list runs out or HandleResponse returns false.
			this.Retain();
		}

		private void SendNextServerMessage() {
			// With three requests, after the third success currentRequestIndex is 3, the test
			// fails and the command is released.
			if(this.currentRequestIndex < this.requestsToSend.Count) {
				// The interceptor is registered under the request's id before the message goes
				// out, so that id's response can be routed back to this command.
				this.InterceptionRegisterSignal.Dispatch(this.requestsToSend[this.currentRequestIndex].RequestId, this);
				this.SendServerMessageSignal.Dispatch(this.ServerCommand(), this.requestsToSend[this.currentRequestIndex]);
			} else {
				this.Release();
			}
		}

		public void InterceptionCallback(ServerMessageInterceptionStatus interceptionStatus, IProtoBuf response) {
			// Runs for every outcome, including timeouts and disconnections where response is
			// null; HandleUpdates then does nothing.
			if(this.EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PreProcess) {
				this.HandleUpdates(response);
			}

			// as yields null for a missing response or one of another type, so HandleResponse must
			// accept a null message.
			TProtobufResponse message = response as TProtobufResponse;
			bool sendNext = this.HandleResponse(this.MapStatusFromServerStatus(interceptionStatus), message);

			if(this.EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PostProcess) {
				this.HandleUpdates(response);
			}

			// True from HandleResponse moves on to the next request; false stops the sequence and
			// releases the command, leaving later requests unsent.
			if(sendNext) {
				this.currentRequestIndex++;
				this.SendNextServerMessage();
			} else {
				this.Release();
			}
		}

		public bool IsTheExpectedResponseType(IProtoBuf protobufResponse) {
			// Also true for subclasses of TProtobufResponse, and false for null.
			return protobufResponse is TProtobufResponse;
		}

		private void HandleUpdates(IProtoBuf response) {
			if(response == null) {
				return;
			}

			// Looks up a public EntityUpdates property by reflection; responses without it, or
			// with a null, empty or non-list value, dispatch nothing.
			PropertyInfo prop = response.GetType().GetProperty("EntityUpdates");
			if(prop != null) {
				List<DataEntityUpdateNetwork> updates = prop.GetGetMethod().Invoke(response, null) as List<DataEntityUpdateNetwork>;
				if(updates != null && updates.Count > 0) {
					this.UpdateGameEntitiesResponseSignal.Dispatch(updates);
				}
			}
		}

		private ServerCommandStatus MapStatusFromServerStatus(ServerMessageInterceptionStatus status) {
			if(status == ServerMessageInterceptionStatus.Received) {
				return ServerCommandStatus.ResponseReceived;
			}

			if(status == ServerMessageInterceptionStatus.Disconnected) {
				return ServerCommandStatus.Disconnected;
			}

			if(status == ServerMessageInterceptionStatus.Timeout) {
				return ServerCommandStatus.Timeout;
			}

			// Any interception status other than Received, Disconnected and Timeout is reported as
			// InternalError.
			return ServerCommandStatus.InternalError;
		}
	}
}
