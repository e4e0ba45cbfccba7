using System.Collections.Generic;
using System.Reflection;
using com.elroria.network.protobuf;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using Extensions.External.DallaBex.messageHandling.signals;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.entities.signals;
using com.elroria.dallaBex;
using com.elroria.network.enums;
using com.elroria.network.messageInterception;
using com.elroria.network.messageInterception.enums;
using com.elroria.network.messageInterception.signals;
using com.elroria.network.messageInterception.utils;
using SilentOrbit.ProtocolBuffers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Extensions.External.DallaBex.messageHandling.controller.commands.@base
{
	/// <summary>
	/// A request and reply pair: validates, checks the connection, sends with a fresh request id,
	/// then stays retained until the interceptor calls back.
	/// </summary>
	public abstract class SyncServerCommand<TProtobufRequest, TProtobufResponse>
		: Command, IInterceptionReceiverCommand
		where TProtobufRequest : class, IProtoBuf, IServerParam
		where TProtobufResponse : class, IProtoBuf, IServerParam, new()
	{
		#region Injections

		[Inject]
		public RegisterServerMessageInterceptionSignal InterceptionRegisterSignal { get; set; }

		[Inject]
		public IDallaBex DallaBex { get; set; }

		[Inject]
		public SendServerMessageSignal SendServerMessageSignal { get; set; }

		[Inject]
		public GameEntityUpdateEntitiesSignal UpdateGameEntitiesResponseSignal { get; set; }

		#endregion Injections


		private TProtobufRequest requestToSend;

		#region Command

		public sealed override void Execute()
		{
			if (!ValidateAction())
			{
				// Returns before the request id is assigned or an interceptor registered, so no
				// callback and no Release follow.
				HandleResponse(ServerCommandStatus.ValidationError, null);
				return;
			}

			// Compared with the required state fetched once per execution; a null client is
			// treated as disconnected.
			if (DallaBex == null || DallaBex.State != RequiredNetworkState())
			{
				HandleResponse(ServerCommandStatus.Disconnected, null);
				return;
			}

			requestToSend = ServerRequestParams();

			if (requestToSend == null)
			{
				HandleResponse(ServerCommandStatus.NothingToSend, null);
				return;
			}

			var requestId = RequestIdGenerator.GetUniqueRequestID();
			requestToSend.RequestId = requestId;

			// Registered before sending so a very fast reply can still find its interceptor.
			InterceptionRegisterSignal.Dispatch(requestToSend.RequestId, this);

			SendServerMessage();

			// Keeps the command alive after Execute returns; every sent request needs exactly one
			// InterceptionCallback to Release it.
			Retain();
		}

		/// <summary>
		/// Method to validate the action within the player model.
		/// The method runs before the server command is sent.
		/// </summary>
		/// <returns>
		/// true - The action is valid, and the server command will be sent.
		/// false - The action is not valid, and the server command will be ignored.
		/// </returns>
		protected virtual bool ValidateAction()
		{
			return true;
		}

		#region ServerCommand

		/// <summary>
		/// Returns the server command ID.
		/// </summary>
		protected abstract DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand();

		/// <summary>
		/// Returns the server command request params.
		/// </summary>
		protected abstract TProtobufRequest ServerRequestParams();

		/// <summary>
		/// Describes the required NetworkState for this Command.
		/// This shouldn't change at runtime and is only fetched once before execution
		/// </summary>
		/// <returns> the required network state for this Command </returns>
		protected virtual DallaBexState RequiredNetworkState() { return DallaBexState.LoggedIn; }

		/// <summary>
		/// Dispatches the request to be sent to the server.
		/// </summary>
		private void SendServerMessage()
		{
			SendServerMessageSignal.Dispatch(ServerCommand(), requestToSend);
		}
		#endregion ServerCommand

		#endregion Command

		#region IInterceptionReceiverCommand

		/// <summary>
		/// Handles the server response or error which is returned by the server or other internal issues
		/// such as disconnects or timeouts.
		/// </summary>
		/// <param name="interceptionStatus">
		/// Status command from the interceptor.
		/// If the status is not OK, there is something wrong with the request.
		/// </param>
		/// <param name="response">protobuf response object</param>
		public void InterceptionCallback(ServerMessageInterceptionStatus interceptionStatus, IProtoBuf response)
		{
			// If BodyUpdate is Pre process, entity updates are read first
			if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PreProcess)
				HandleUpdates(response);

			// A reply of another type becomes null here and is reported as EmptyResponse when the
			// status is OK.
			TProtobufResponse protobufResponse = response as TProtobufResponse;
			var commandStatus = CommandStatus(interceptionStatus, protobufResponse);
			HandleResponse(commandStatus, protobufResponse);

			// If BodyUpdate is Post process, entity updates are read last
			if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PostProcess)
				HandleUpdates(response);

			// Called once per callback; the callback is the only path that releases what Execute
			// retained.
			Release();
		}

		private void HandleUpdates(IProtoBuf response)
		{
			List<DataEntityUpdateNetwork> entityUpdates = null;
			if (response != null)
			{
				var entityUpdatesProperty = response.GetType().GetProperty("EntityUpdates");
				if (entityUpdatesProperty != null)
				{
					entityUpdates = entityUpdatesProperty.GetGetMethod().Invoke(response, null) as List<DataEntityUpdateNetwork>;
					if (entityUpdates != null && entityUpdates.Count > 0)
					{
						UpdateGameEntitiesResponseSignal.Dispatch(entityUpdates);
					}
				}
			}
			// Called even when there is no response or no property, with null or the list as
			// found, which may be empty.
			HandleUpdatesFinished(entityUpdates);
		}

		private ServerCommandStatus CommandStatus(ServerMessageInterceptionStatus interceptionStatus, TProtobufResponse protobufResponse)
		{
			if (interceptionStatus == ServerMessageInterceptionStatus.OK && protobufResponse != null)
			{
				return ServerCommandStatus.ResponseReceived;
			}
			
			if (interceptionStatus == ServerMessageInterceptionStatus.OK && protobufResponse == null)
			{
				return ServerCommandStatus.EmptyResponse;
			}

			if (interceptionStatus == ServerMessageInterceptionStatus.Disconnected)
			{
				return ServerCommandStatus.Disconnected;
			}

			if (interceptionStatus == ServerMessageInterceptionStatus.Timeout)
			{
				return ServerCommandStatus.Timeout;
			}

			// Every interception status other than OK, Disconnected and Timeout maps to
			// InternalError.
			return ServerCommandStatus.InternalError;
		}

		#region HandleResponse
		protected virtual void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
		{ }

		/// <summary>
		/// Handles the server response.
		/// </summary>
		/// <param name="status">
		/// The status of the command.
		/// If the status is different from <see cref="ServerCommandStatus.ResponseReceived"/>
		/// the server response couldn't be handled by the command.
		/// </param>
		protected abstract void HandleResponse(ServerCommandStatus status, TProtobufResponse message);
		#endregion HandleResponse

		#endregion IInterceptionReceiverCommand

		public bool IsTheExpectedResponseType(IProtoBuf protobufResponse)
		{
			return protobufResponse is TProtobufResponse;
		}

		#region EntityUpdateHandling
		protected virtual EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy
		{
			get
			{
				// By default Entity handling is Pre process (BEFORE server response is handled).
				return EntityUpdatesHandlingStrategy.PreProcess;
			}
		}
		#endregion EntityUpdateHandling
	}
}
