/*
 * Splits the single HandleResponse callback of SyncServerCommand into one hook per outcome. Each
 * call first runs OnHandleResponseStart. It then runs one status branch that logs and calls the
 * matching Handle hook, or calls OnSuccessfulResponse when the response arrived with an OK status
 * code. Last it runs OnHandleResponseFinish. All hooks are empty by default, so a subclass
 * overrides only the outcomes it needs, and the sealed dispatcher keeps the start, branch, finish
 * order fixed.
 */
using com.elroria.network.protobuf;
using Gen.Com.Elroria.Rts.Commands.Data;
using com.elroria.network.enums;
using com.elroria.ggLog;
using SilentOrbit.ProtocolBuffers;
using UnityEngine;

namespace Extensions.External.DallaBex.messageHandling.controller.commands.@base
{
	/// <summary>
	/// The response type is read for its StatusCode in the last two branches of HandleResponse.
	/// </summary>
	public abstract class ActionSyncServerCommand<TProtobufRequest, TProtobufResponse>
		: SyncServerCommand<TProtobufRequest, TProtobufResponse>
		where TProtobufRequest : class, IProtoBuf, IServerParam
		where TProtobufResponse : class, IProtoBuf, IServerParam, IResponseMessage, new()
	{
		protected virtual LogMessageType LogMessageType { get { return LogMessageType.Network; } }

		protected sealed override void HandleResponse(ServerCommandStatus commandStatus, TProtobufResponse message)
		{
			this.OnHandleResponseStart(commandStatus, message);

			// Client-side statuses are checked before the message is touched, because
			// SyncServerCommand passes a null message for validation, disconnect and
			// nothing-to-send cases. Only ResponseReceived reaches the StatusCode check.
			if (commandStatus == ServerCommandStatus.ValidationError)
			{
				this.LogDebugMessage(LogType.Warning, ServerCommandStatus.ValidationError, null);
				this.HandleValidationError();
			}
			else if (commandStatus == ServerCommandStatus.NothingToSend)
			{
				this.LogDebugMessage(LogType.Error, ServerCommandStatus.NothingToSend, null);
				this.HandleNothingToSendError();
			}
			else if (commandStatus == ServerCommandStatus.Disconnected)
			{
				this.LogDebugMessage(LogType.Warning, ServerCommandStatus.Disconnected, null);
				this.HandleDisconnectedError();
			}
			else if (commandStatus == ServerCommandStatus.Timeout)
			{
				this.LogDebugMessage(LogType.Warning, ServerCommandStatus.Timeout, null);
				this.HandleTimeoutError();
			}
			else if (commandStatus == ServerCommandStatus.InternalError)
			{
				this.LogDebugMessage(LogType.Error, ServerCommandStatus.InternalError, null);
				this.HandleInternalError();
			}
			else if (commandStatus == ServerCommandStatus.EmptyResponse)
			{
				this.LogDebugMessage(LogType.Error, ServerCommandStatus.ResponseReceived, null);
				this.HandleEmptyResponse();
			}
			else if (commandStatus != ServerCommandStatus.ResponseReceived)
			{
				this.LogDebugMessage(LogType.Error, commandStatus, null);
				this.HandleUnknownError(commandStatus);
			}
			else if (message.StatusCode.Value != DataStatusCodeNetwork.DataStatusCodeType.OK)
			{
				// Example: status ResponseReceived with a non-OK StatusCode logs a warning that
				// shows the server status, then passes the code to HandleResponseError;
				// OnSuccessfulResponse is not called.
				this.LogDebugMessage(LogType.Warning, ServerCommandStatus.ResponseReceived, message.StatusCode);
				this.HandleResponseError(message.StatusCode);
			}
			else
			{
				this.LogSuccessMessage();
				this.OnSuccessfulResponse(message);
			}

			// This runs after every branch, failures included, so subclasses can put per-response
			// cleanup or result signalling here.
			this.OnHandleResponseFinish(commandStatus, message);
		}

		protected virtual void OnHandleResponseStart(ServerCommandStatus commandStatus, TProtobufResponse message) { }
		protected virtual void OnSuccessfulResponse(TProtobufResponse message) { }
		protected virtual void OnHandleResponseFinish(ServerCommandStatus commandStatus, TProtobufResponse message) { }

		protected virtual void HandleValidationError() { }
		protected virtual void HandleNothingToSendError() { }
		protected virtual void HandleDisconnectedError() { }
		protected virtual void HandleTimeoutError() { }
		protected virtual void HandleInternalError() { }
		protected virtual void HandleUnknownError(ServerCommandStatus commandStatus) { }
		protected virtual void HandleEmptyResponse() { }

		protected virtual void HandleResponseError(DataStatusCodeNetwork dataStatus) { }

		#region Log

		protected virtual void LogSuccessMessage()
		{
			var logMessage = string.Format("{0}: response from server: OK", GetType().Name);

			GGLog.Log(LogType.Log, logMessage, LogMessageType);
		}

		protected virtual void LogDebugMessage(LogType logType, ServerCommandStatus commandStatus, DataStatusCodeNetwork dataStatus)
		{
			var commandName = GetType().Name;

			// dataStatus is null for client-side failures and prints as "null". For example, a
			// timeout in MyCommand logs "MyCommand failed! Client status: Timeout, Server status:
			// null".
			var dataStatusValue = dataStatus != null ? dataStatus.Value.ToString() : "null";

			var errorMessage = string.Format("{0} failed! Client status: {1}, Server status: {2}", commandName, commandStatus, dataStatusValue);

			GGLog.Log(logType, errorMessage, LogMessageType);
		}

		#endregion Log
	}
}
