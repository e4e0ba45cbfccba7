/*
 * Routes one incoming server message, given as a command id and its raw payload, either to the
 * interceptor waiting on its request id or to the signal mapped for its command type. A matching
 * interceptor receives the deserialized object and ends handling. Otherwise the mapped signal gets
 * the raw bytes, and a command type with no mapping is only logged as a warning.
 */
using System;
using Extensions.External.DallaBex.messageHandling.model;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Utils;
using com.elroria.ggLog;
using com.elroria.network.messageInterception;
using com.elroria.network.messageInterception.enums;
using com.elroria.network.protobuf;
using SilentOrbit.ProtocolBuffers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Extensions.External.DallaBex.messageHandling.controller.commands
{
	public class ServerMessageReceivedCommand : Command
	{
		#region Injections

		[Inject]
		public Int32 PayloadCommandId { get; set; }

		[Inject]
		public Byte[] PayloadData { get; set; }

		[Inject]
		public IServerCommandModel ServerCommandModel { get; set; }

		[Inject]
		public ServerMessageInterceptionModel InterceptionModel { get; set; }

		#endregion Injections


		#region Command

		public override void Execute()
		{
			var serverCommand = (DataNetworkCommandNetwork.DataNetworkCommandType)PayloadCommandId;

			// Deserialization goes by the raw id. For ZoneSelection and PingPong this result is
			// replaced below by an EmptyRequestIdNetwork read from the same bytes.
			var protobufResponse = ServerCommandMapUtil.DeserializeByServerCommand(PayloadCommandId, PayloadData);

			if (serverCommand == DataNetworkCommandNetwork.DataNetworkCommandType.ZoneSelection ||
				serverCommand == DataNetworkCommandNetwork.DataNetworkCommandType.PingPong)
			{
				protobufResponse = new EmptyRequestIdNetwork(PayloadData);
			}

			var serverParam = protobufResponse as IServerParam;
			if (serverParam != null)
			{
				// A positive RequestId marks a reply to a request. The EmptyRequestIdNetwork case
				// lets ZoneSelection and PingPong replies reach the interceptor lookup whatever
				// their RequestId is.
				if (serverParam.RequestId > 0 || serverParam is EmptyRequestIdNetwork)
				{
					var interceptor = InterceptionModel.GetInterceptorForCommand(serverParam.RequestId);
					// The type check stops an interceptor registered under this id from receiving
					// a message of another response type. Such a message falls through to the
					// signal path below.
					if (interceptor != null && interceptor.IsTheExpectedResponseType(protobufResponse))
					{
						GGLog.Log(LogType.Log, string.Concat("Received server message: ", serverCommand, " [", serverParam.RequestId, "]"), LogMessageType.Network);
						// The interceptor is removed before its callback runs, so a request the
						// callback sends under the same id keeps its own interceptor.
						InterceptionModel.RemoveInterceptorForKey(serverParam.RequestId);
						interceptor.InterceptionCallback(ServerMessageInterceptionStatus.OK, protobufResponse);
						return;
					}
				}
			}

			// This is reached only when no interceptor took the message. Mapped signals get the
			// raw PayloadData, not the deserialized object, so their listeners decode it
			// themselves.
			if (ServerCommandModel.HasSignal(serverCommand))
			{
				GGLog.Log(LogType.Log, string.Concat("Received server message: ", serverCommand), LogMessageType.Network);
				ServerCommandModel.GetSignal(serverCommand).Dispatch(PayloadData);
			}
			else
			{
				GGLog.Log(LogType.Warning, string.Concat("Received unmapped server message: ", serverCommand), LogMessageType.Network);
			}
		}

		#endregion Command
	}
}
