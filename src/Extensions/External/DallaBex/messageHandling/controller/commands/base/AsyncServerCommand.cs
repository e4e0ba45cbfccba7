/*
 * Base for commands that handle a server message delivered as raw bytes in Obj. The bytes are
 * decoded into responseMessage in the [PostConstruct] step, so the message exists before Execute
 * runs. Execute first reports a non-OK status code to the external log. It then applies the
 * message's entity updates before or after the response hooks, as EntityUpdatesHandlingStrategy
 * says. HandleResponse chooses among the empty, error and success hooks, and only the success hook
 * is abstract.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using com.elroria.network.protobuf;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.contexts.main.controller.commands.network.factories;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.entities.signals;
using com.elroria.externalLogging.vos;
using com.elroria.ggLog;
using SilentOrbit.ProtocolBuffers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Extensions.External.DallaBex.messageHandling.controller.commands.@base
{
	public abstract class AsyncServerCommand<TProtobufResponse> : Command where TProtobufResponse : IProtoBuf, IResponseMessage, new()
	{
		#region Injections

		[Inject]
		public Byte[] Obj { get; set; }

		[Inject]
		public GameEntityUpdateEntitiesSignal UpdateGameEntitiesResponseSignal { get; set; }

		[Inject]
		public ExternalLogFactory ExternalLogFactory { get; set; }

		#endregion Injections

		#region PrivateFields

		/// <summary>
		/// Set once in DeserializeProtoObject and then read by every step of Execute.
		/// </summary>
		private TProtobufResponse responseMessage;

		#endregion PrivateFields

		/// <summary>
		/// PreProcess dispatches entity updates before the response hooks run, and PostProcess
		/// dispatches them after. With any other value, Execute never calls HandleUpdates.
		/// </summary>
		protected virtual EntityUpdatesHandlingStrategy EntityUpdatesHandlingStrategy       
        {
			get
			{
				return EntityUpdatesHandlingStrategy.PreProcess;
			}
		}

		#region Command

		public sealed override void Execute()
		{
			// This runs first, before entity updates and response handling, so the external error
			// record is written ahead of any hook.
			ShowErrors ();

			if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PreProcess)
			{
				HandleUpdates();
			}

			HandleResponse();

			if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PostProcess)
			{
				HandleUpdates();
			}
		}

		#region HandleResponse

		private void  HandleUpdates()
		{
			// Entity updates are found by reflection on a property named EntityUpdates, so a
			// response type without that property skips the dispatch.
			var entityUpdatesProperty = responseMessage.GetType().GetProperty("EntityUpdates");
			if (entityUpdatesProperty != null)
			{
				var entityUpdatesList = entityUpdatesProperty.GetGetMethod().Invoke(responseMessage, null) as List<DataEntityUpdateNetwork>;
				if (entityUpdatesList != null && entityUpdatesList.Count > 0)
				{
					UpdateGameEntitiesResponseSignal.Dispatch(entityUpdatesList);
					HandleUpdatesFinished(entityUpdatesList);
					return;
				}
			}
			// HandleUpdatesFinished is always called. It gets null when the property is missing,
			// its value is not a list, or the list is empty.
			HandleUpdatesFinished(null);
		}

		protected virtual void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
		{ }

		#region HandleResponse

		/// <summary>
		///     Handles the server response.
		/// </summary>
		private void HandleResponse()
		{
			// With a null message no status is read; HandleEmptyResponse is called and the log
			// shows the status as "null".
			if (responseMessage == null)
			{
				LogDebugMessage(LogType.Error, null);
				HandleEmptyResponse();
			}
			else if (responseMessage.StatusCode.Value != DataStatusCodeNetwork.DataStatusCodeType.OK)
			{
				LogDebugMessage(LogType.Warning, responseMessage.StatusCode);
				HandleResponseError(responseMessage.StatusCode);
			}
			else
			{
				LogSuccessMessage();
				HandleSuccessfulResponse(responseMessage);
			}
		}

		#endregion HandleResponse

		protected abstract void HandleSuccessfulResponse(TProtobufResponse message);

		protected virtual void HandleResponseError(DataStatusCodeNetwork statusCode)
		{
		}

		protected virtual void HandleEmptyResponse()
		{}

		#region StatusCodeErrors
		protected void ShowErrors()
		{
			// The status is read by reflection. The declaring type's full name is sent as the
			// message type in the external log record.
			PropertyInfo statusProperty = responseMessage.GetType().GetProperty("StatusCode");
			if (statusProperty == null)
			{
				return;
			}

			if (statusProperty.DeclaringType == null)
			{
				return;
			}

			string messageTypeName = statusProperty.DeclaringType.ToString();
			DataStatusCodeNetwork status = statusProperty.GetGetMethod().Invoke(responseMessage, null) as DataStatusCodeNetwork;
			if (status == null || status.Value == DataStatusCodeNetwork.DataStatusCodeType.OK)
			{
				return;
			}

			// The factory may return null, and then nothing is sent to Splunk.
			ExtLogVO logVo = ExternalLogFactory.CreateServerErrorLog(status.Value, messageTypeName);
			if (logVo != null)
			{
				GGLog.LogToSplunk(logVo);
			}
		}

		#endregion StatusCodeErrors

		#endregion HandleResponse

		#endregion Command

		#region PostConstruct

		[PostConstruct]
		public void DeserializeProtoObject()
		{
			// For a value type, default(T) is not null and is used as it is. For a reference type,
			// default is null, so a new instance is built through the new() constraint.
			responseMessage = default (TProtobufResponse) != null ? default (TProtobufResponse) : new TProtobufResponse();
			IProtoBuf protoBuf = (IProtoBuf)responseMessage;
			// ToObject fills the instance from the injected bytes. Running as [PostConstruct]
			// means Obj is already injected at this point.
			protoBuf.ToObject(Obj);
		}

		#endregion PostConstruct

		#region Log

		protected virtual void LogSuccessMessage()
		{
			var logMessage = string.Format("{0} received with status OK!", GetType().Name);

			GGLog.Log(LogType.Log, logMessage, LogMessageType.Network);
		}

		protected virtual void LogDebugMessage(LogType logType, DataStatusCodeNetwork dataStatus)
		{
			var commandName = GetType().Name;

			var dataStatusValue = dataStatus != null ? dataStatus.Value.ToString() : "null";

			// Example: a non-OK status logs "MyCommand failed! Response status: <status value>".
			var errorMessage = string.Format("{0} failed! Response status: {1}", commandName, dataStatusValue);

			GGLog.Log(logType, errorMessage, LogMessageType.Network);
		}

		#endregion Log
	}
}
