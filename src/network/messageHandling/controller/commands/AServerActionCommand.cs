/*
 * Base for commands that send one request and wait for its single response. Execute checks the
 * connection state, the validation and the built request, and reports any failure straight to
 * HandleResponse with a null message. Otherwise it stamps a unique request ID, registers this
 * command as the interceptor for that ID, sends the message and retains itself. The matched
 * response comes back through InterceptionCallback. That method dispatches entity updates before
 * or after HandleResponse, depending on the strategy, and then releases the command. Subclasses
 * supply the command type, the request, the validation and the response handling, and may change
 * the required network state.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using System;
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
using System.Collections.Generic;
using System.Reflection;
using com.elroria.actionRTS.contexts.main.controller.enums;

namespace com.elroria.network.messageHandling.controller.commands
{
    public abstract class AServerActionCommand<TProtobufRequest, TProtobufResponse> : Command, IInterceptionReceiverCommand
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

        private TProtobufRequest RequestToSend;

        public abstract DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand();

        public abstract TProtobufRequest ServerRequestParams();

        public abstract bool ValidateAction();

        public abstract void HandleResponse(ServerActionCommandStatus status, TProtobufResponse message);

        public sealed override void Execute()
        {
            // A missing DallaBex and a state that merely differs from the required one are both
            // reported as Disconnected.
            if (DallaBex == null || DallaBex.State != this.RequiredNetworkState())
            {
                HandleResponse(ServerActionCommandStatus.Disconnected, default(TProtobufResponse));
                return;
            }

            if (!ValidateAction())
            {
                HandleResponse(ServerActionCommandStatus.NotValid, default(TProtobufResponse));
                return;
            }

            //Get the Parameter for the Request
            RequestToSend = ServerRequestParams();

            if (RequestToSend == null)
            {
                HandleResponse(ServerActionCommandStatus.NotValid, default(TProtobufResponse));
                return;
            }

            // This ID overwrites any RequestId the subclass set in ServerRequestParams.
            // ServerMessageReceivedCommand uses it to find this command when the response arrives.
            int requestID = RequestIdGenerator.GetUniqueRequestID();
            //Generate a RequestID and save it in the Protocol-Buffer Request-Class
            //Callback Method will later be registered with this ID in the Interceptor-Model
            RequestToSend.RequestId = requestID;

            // Registration comes before sending, so a response that returns quickly already finds
            // its interceptor. Without a registered interceptor, the response falls through to the
            // signals mapped by command type.
            this.InterceptionRegisterSignal.Dispatch(RequestToSend.RequestId, this);

            SendServerMessage();

            //If all goes well we need to keep the object alive until response is received
            this.Retain();
        }

        /// <summary>
        /// The login, registration and version-check commands override this with their own states.
        /// </summary>
        protected virtual DallaBexState RequiredNetworkState()
        {
            return DallaBexState.LoggedIn;
        }

        /// <summary>
        /// Called for the one matched response. After HandleResponse and any post-processing, it
        /// releases the retain taken in Execute.
        /// </summary>
        public void InterceptionCallback(ServerMessageInterceptionStatus status, IProtoBuf response)
        {
            if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PreProcess)
            {
                HandleUpdates(response);
            }

            TProtobufResponse ProtoResponse = response as TProtobufResponse;
            HandleResponse(MapStatusFromServerStatus(status), ProtoResponse);

            if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PostProcess)
            {
                HandleUpdates(response);
            }

            Release();
        }

        public bool IsTheExpectedResponseType(IProtoBuf protobufResponse)
        {
            // The as-then-is test is true only for a non-null response of the expected type.
            return (protobufResponse as TProtobufResponse) is TProtobufResponse;
        }

        protected virtual EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy
        {
            get { return EntityUpdatesHandlingStrategy.PreProcess; }
        }

        /// <summary>
        /// On a null response this returns without calling HandleUpdatesFinished. Otherwise the
        /// hook runs once: with the non-empty list after it is dispatched, or with null when there
        /// is no EntityUpdates property, the value is not such a list, or the list is empty.
        /// </summary>
        private void HandleUpdates(IProtoBuf response)
        {
            if (response == null)
            {
                return;
            }

            PropertyInfo prop = response.GetType().GetProperty("EntityUpdates");

            if (prop != null)
            {
                List<DataEntityUpdateNetwork> updates = prop.GetGetMethod().Invoke(response, null) as List<DataEntityUpdateNetwork>;
                if (updates != null && updates.Count > 0)
                {
                    this.UpdateGameEntitiesResponseSignal.Dispatch(updates);
                    HandleUpdatesFinished(updates);
                    return;
                }
            }

            HandleUpdatesFinished(null);
        }

        /// <summary>
        /// Override point called from HandleUpdates. Whether it runs before or after HandleResponse
        /// follows EntityUpdatesHandlingStrategy.
        /// </summary>
        protected virtual void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
        { }

        private void SendServerMessage()
        {
            this.SendServerMessageSignal.Dispatch(ServerCommand(), RequestToSend);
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
