/*
 * Routes each incoming message by its numeric command ID and payload. The payload is deserialized
 * first. If the message carries a request ID whose registered interceptor expects this response
 * type, the object goes to that waiting command. Otherwise the raw bytes are dispatched on the
 * signal registered for the command type in ServerCommandModel, or a warning is logged when no
 * signal is registered.
 */
using Gen.Com.Elroria.Rts.Commands.Data;
using com.elroria.network.messageHandling.model;
using com.elroria.network.messageInterception;
using com.elroria.network.messageInterception.enums;
using com.elroria.ggLog;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;
using SilentOrbit.ProtocolBuffers;
using UnityEngine;
using com.elroria.network.protobuf;

namespace com.elroria.network.messageHandling.controller.commands
{
    public class ServerMessageReceivedCommand : Command
    {
        [Inject]
        public int PayloadCommandId { get; set; }

        [Inject]
        public byte[] PayloadData { get; set; }

        [Inject]
        public IServerCommandModel ServerCommandModel { get; set; }

        [Inject]
        public ServerMessageInterceptionModel InterceptionModel { get; set; }

        public override void Execute()
        {
            DataNetworkCommandNetwork.DataNetworkCommandType serverCommand = (DataNetworkCommandNetwork.DataNetworkCommandType)PayloadCommandId;

            IProtoBuf protoBuf = Gen.Com.Elroria.Rts.Utils.ServerCommandMapUtil.DeserializeByServerCommand(PayloadCommandId, PayloadData);

            // ZoneSelection and PingPong payloads are rewrapped as EmptyRequestIdNetwork. That
            // type qualifies for interceptor lookup even without a positive RequestId.
            if (serverCommand == DataNetworkCommandNetwork.DataNetworkCommandType.ZoneSelection
                || serverCommand == DataNetworkCommandNetwork.DataNetworkCommandType.PingPong)
            {
                protoBuf = new EmptyRequestIdNetwork(PayloadData);
            }

            IServerParam serverParam = protoBuf as IServerParam;
            if (serverParam != null)
            {
                // On any other message, a RequestId of 0 or less skips interception and goes
                // straight to the command-type signal.
                if (serverParam.RequestId > 0 || serverParam is EmptyRequestIdNetwork)
                {
                    IInterceptionReceiverCommand interceptor = InterceptionModel.GetInterceptorForCommand(serverParam.RequestId);
                    if (interceptor != null)
                    {
                        // When the interceptor expects a different type, nothing is removed: the
                        // interceptor stays registered and the message falls through to the signal
                        // path.
                        if (interceptor.IsTheExpectedResponseType(protoBuf))
                        {
							GGLog.Log(LogType.Log, "Received server message: " + serverCommand.ToString() + " [" + serverParam.RequestId + "]", LogMessageType.Network);
                            // The interceptor is removed before its callback runs, so each request
                            // ID is answered once and a request the callback sends under the same ID
                            // keeps its own interceptor.
                            InterceptionModel.RemoveInterceptorForKey(serverParam.RequestId);
                            interceptor.InterceptionCallback(ServerMessageInterceptionStatus.OK, protoBuf);
                            return;
                        }
                    }
                }
            }
            
            // Also reached when an interceptor exists but the types differ. Checking HasSignal
            // first avoids the exception GetSignal throws for an unregistered type.
            if (ServerCommandModel.HasSignal(serverCommand))
			{
				GGLog.Log(LogType.Log, "Received server message: " + serverCommand.ToString(), LogMessageType.Network);
                ServerCommandModel.GetSignal(serverCommand).Dispatch(PayloadData);
            }
            else {
				GGLog.Log(LogType.Warning, "Received unmapped server message: " + serverCommand.ToString(), LogMessageType.Network);
            }
        }
    }
}
