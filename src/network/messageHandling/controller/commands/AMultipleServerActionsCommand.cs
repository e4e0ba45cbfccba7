/*
 * Base for commands that send a list of requests one after another and keep the command alive
 * until the sequence ends. Execute checks the login, lets the subclass validate and build the
 * list, stamps every request with a unique ID, sends the first one and retains the command. Each
 * response arrives through InterceptionCallback. It pushes any entity updates, lets the subclass
 * handle the response and, if HandleResponse returns true, sends the next request. The command is
 * released after the last response, or as soon as HandleResponse returns false. Only one request
 * is in flight at a time; RequestsToSend and CurrentRequestIndex carry the position between
 * callbacks.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using System;
using System.Collections.Generic;
using SilentOrbit.ProtocolBuffers;
using strange.extensions.command.impl;
using com.elroria.dallaBex;
using com.elroria.network;
using com.elroria.network.enums;
using com.elroria.network.messageHandling.signal;
using com.elroria.network.messageInterception;
using com.elroria.network.messageInterception.enums;
using com.elroria.network.messageInterception.signals;
using com.elroria.network.messageInterception.utils;
using com.elroria.ggLog;
using com.elroria.network.signals;
using com.elroria.network.vos;
using com.elroria.network.model;
using com.elroria.actionRTS.entities.signals;
using System.Reflection;
using com.elroria.actionRTS.contexts.main.controller.enums;

namespace com.elroria.network.messageHandling.controller.commands
{
	public abstract class AMultipleServerActionsCommand<TProtobufRequest, TProtobufResponse> : Command, IInterceptionReceiverCommand
    where TProtobufRequest : class, IProtoBuf, IServerParam
    where TProtobufResponse : class, IProtoBuf, IServerParam, new()
	{
		[Inject]
		public RegisterServerMessageInterceptionSignal InterceptionRegisterSignal { get; set; }

        [Inject]
        public IDallaBex DallaBex { get; set; }

        [Inject]
        public SendServerMessageSignal SendServerMessageSignal { get; set; }

        [Inject]
        public GameEntityUpdateEntitiesSignal UpdateGameEntitiesResponseSignal { get; set; }

        /// <summary>
        /// Filled once in Execute. CurrentRequestIndex points at the request in flight, starts at
        /// 0, and only moves forward in InterceptionCallback.
        /// </summary>
        private List<TProtobufRequest> RequestsToSend;
        private int CurrentRequestIndex;

		public abstract DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand();

		public abstract List<TProtobufRequest> ServerRequestParams();

        public abstract bool ValidateAction();

        /// <summary>
        /// The return value decides whether the sequence continues. It is ignored on the early
        /// Disconnected and NotValid calls from Execute, which pass a null message.
        /// </summary>
        public abstract bool HandleResponse(ServerActionCommandStatus status, TProtobufResponse message);

		public sealed override void Execute()
		{
			// Uses IsLoggedIn instead of the exact RequiredNetworkState comparison of the
			// single-request base, so subclasses here have no state to override.
			if (!DallaBex.IsLoggedIn())
			{
                this.HandleResponse(ServerActionCommandStatus.Disconnected, default(TProtobufResponse));
				return;
			}

            if (!this.ValidateAction())
            {
                HandleResponse(ServerActionCommandStatus.NotValid, default(TProtobufResponse));
				return;
			}

			//Get the Parameter for the Request
            this.RequestsToSend = this.ServerRequestParams();

            // An empty list is treated as NotValid just like null, so the sequence never starts
            // with nothing to send.
            if (this.RequestsToSend == null || this.RequestsToSend.Count < 1)
            {
                HandleResponse(ServerActionCommandStatus.NotValid, default(TProtobufResponse));
				return;
			}

            // Every ID is assigned before the first send, so each request already has its key when
            // it is registered for interception in turn.
            for (int i = 0; i < RequestsToSend.Count; i++)
            {
                TProtobufRequest request = RequestsToSend[i];

                //Generate a RequestID and save it in the Protocol-Buffer Request-Class
                //Callback Method will later be registered with this ID in the Interceptor-Model
                request.RequestId = RequestIdGenerator.GetUniqueRequestID();
            }

			this.SendNextServerMessage();

			this.Retain();
		}

        /// <summary>
        /// Registers this command as the interceptor for the current request's ID just before
        /// sending it, so the response can be routed back here. Once the index passes the end, the
        /// command releases itself. For example, with three requests, the third response returning
        /// true moves the index to 3, which equals Count, so Release runs.
        /// </summary>
        private void SendNextServerMessage()
        {
            if (CurrentRequestIndex < RequestsToSend.Count)
            {
                this.InterceptionRegisterSignal.Dispatch(RequestsToSend[CurrentRequestIndex].RequestId, this);
                this.SendServerMessageSignal.Dispatch(ServerCommand(), RequestsToSend[CurrentRequestIndex]);
            }
            else
            {
                //All requests finished
                this.Release();
            }
        }

        /// <summary>
        /// Subclasses choose whether entity updates are dispatched before HandleResponse sees the
        /// response (PreProcess, the default) or after it (PostProcess).
        /// </summary>
        protected virtual EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy
        {
            get { return EntityUpdatesHandlingStrategy.PreProcess; }
        }

        /// <summary>
        /// Runs once per response with the interception status mapped to a command status. A
        /// response of a different type arrives in HandleResponse as null after the cast.
        /// </summary>
        public void InterceptionCallback(ServerMessageInterceptionStatus status, IProtoBuf response)
        {
            if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PreProcess)
            {
                HandleUpdates(response);
            }

            TProtobufResponse ProtoResponse = response as TProtobufResponse;
            bool doContinue = HandleResponse(this.MapStatusFromServerStatus(status), ProtoResponse);

            if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PostProcess)
            {
                HandleUpdates(response);
            }

            if (doContinue)
            {
                this.CurrentRequestIndex++;
                this.SendNextServerMessage();
            }
            else
            {
                this.Release();
            }
        }

        /// <summary>
        /// The as-then-is test is true only for a non-null response of the expected type; null
        /// yields false.
        /// </summary>
        public bool IsTheExpectedResponseType(IProtoBuf protobufResponse)
        {
            return (protobufResponse as TProtobufResponse) is TProtobufResponse;
        }

        /// <summary>
        /// The property is found by name through reflection, so any response type exposing a
        /// List&lt;DataEntityUpdateNetwork&gt; called EntityUpdates gets its updates dispatched. A
        /// missing property, a null list or an empty list dispatches nothing. Unlike the
        /// single-request base, no follow-up hook runs here.
        /// </summary>
        private void HandleUpdates(IProtoBuf response)
        {
            if (response != null)
            {
                PropertyInfo prop = response.GetType().GetProperty("EntityUpdates");

                if (prop != null)
                {
                    List<DataEntityUpdateNetwork> updates = prop.GetGetMethod().Invoke(response, null) as List<DataEntityUpdateNetwork>;
                    if (updates != null && updates.Count > 0)
                    {
                        this.UpdateGameEntitiesResponseSignal.Dispatch(updates);
                    }
                }
            }
        }

		/// <summary>
		/// Any status other than OK, DisconnectionOcurred and Timeout becomes InternalError.
		/// </summary>
		private ServerActionCommandStatus MapStatusFromServerStatus(ServerMessageInterceptionStatus status)
		{
			if (status == ServerMessageInterceptionStatus.OK)
			{
				return ServerActionCommandStatus.OK;
			}
			if (status == ServerMessageInterceptionStatus.DisconnectionOcurred)
			{
				return ServerActionCommandStatus.Disconnected;
			}
			if (status == ServerMessageInterceptionStatus.Timeout)
			{
				return ServerActionCommandStatus.Timeout;
			}

			return ServerActionCommandStatus.InternalError;
		}
    }
}
