/*
 * Extends ActionSyncServerCommand so that a command run ends by dispatching ConfirmSignal with a
 * value object and a CommandStatusEnum. requestStatusCode starts as Failed in ValidateAction. Each
 * error hook's return value or MapServerError then sets it, and only OnSuccessfulResponse sets
 * Success. confirmationVo is created in OnHandleResponseStart so the outcome hooks can fill it
 * before it is sent. The dispatch happens in OnHandleResponseFinish; for most statuses under
 * PostProcess entity handling, it waits instead for HandleUpdatesFinished.
 */
using System.Collections.Generic;
using com.elroria.network.protobuf;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Warlands.Protocol.Data;
using com.elroria.actionRTS.contexts.main.controller.enums;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.network.enums;
using strange.extensions.signal.impl;
using SilentOrbit.ProtocolBuffers;

namespace Extensions.External.DallaBex.messageHandling.controller.commands.@base
{
	/// <summary>
	/// TConfirmVo needs a parameterless constructor so a fresh one can be built for each response.
	/// </summary>
	public abstract class ConfirmActionSyncServerCommand<TProtobufRequest, TProtobufResponse, TConfirmSignal, TConfirmVo>
		: ActionSyncServerCommand<TProtobufRequest, TProtobufResponse>
		where TProtobufRequest : class, IProtoBuf, IServerParam
		where TProtobufResponse : class, IProtoBuf, IServerParam, IResponseMessage, new()
		where TConfirmSignal : Signal<TConfirmVo, CommandStatusEnum>
		where TConfirmVo : new()
	{
		[Inject]
		public TConfirmSignal ConfirmSignal
		{
			set;
			get;
		}

		protected sealed override bool ValidateAction()
		{
			// Resetting the status to Failed here means a subclass that returns false without
			// setting requestStatus reports Failed. The ref parameter lets it choose another
			// status for the ValidationError confirmation.
			requestStatusCode = CommandStatusEnum.Failed;
			return ValidateAction(ref requestStatusCode);
		}

		protected virtual bool ValidateAction(ref CommandStatusEnum requestStatus)
		{
			return true;
		}

		private CommandStatusEnum requestStatusCode;
		private TConfirmVo confirmationVo;

		protected sealed override void OnHandleResponseStart(ServerCommandStatus commandStatus, TProtobufResponse message)
		{
			// Built at the start of each response, before any outcome hook runs, so the hooks fill
			// this response's object.
			confirmationVo = default (TConfirmVo) != null ? default (TConfirmVo) : new TConfirmVo();
		}

		protected sealed override void OnSuccessfulResponse(TProtobufResponse message)
		{
			requestStatusCode = CommandStatusEnum.Success;
			OnSuccessfulResponse(message, confirmationVo);
		}

		protected virtual void OnSuccessfulResponse(TProtobufResponse message, TConfirmVo confirmVo) { }

		protected sealed override void OnHandleResponseFinish(ServerCommandStatus commandStatus, TProtobufResponse message)
		{
			switch (commandStatus)
			{
				// These three statuses can be reported from Execute itself before anything is
				// sent, where no entity-update step follows, so the confirmation is dispatched
				// here whatever the strategy.
				case ServerCommandStatus.ValidationError:
				case ServerCommandStatus.NothingToSend:
				case ServerCommandStatus.Disconnected:
					DispatchConfirmSignal();
					break;
				// Timeout, internal and unknown errors, empty responses, server errors and success
				// come here. Under PostProcess they wait for HandleUpdatesFinished to dispatch.
				default:
					//handle confirm signal if response is handled pre-process
					if (EntityUpdatesHandlingStrategy != EntityUpdatesHandlingStrategy.PostProcess)
					{
						DispatchConfirmSignal();
					}
					break;
			}
		}

		protected override void HandleUpdatesFinished(List<DataEntityUpdateNetwork> entityUpdates)
		{
			//handle confirm signal if response is handled post-process
			if (EntityUpdatesHandlingStrategy == EntityUpdatesHandlingStrategy.PostProcess)
			{
				DispatchConfirmSignal();
			}
		}

		private void DispatchConfirmSignal()
		{
			// This is the last place to change the value object before it is sent. The status is
			// passed by value, so this hook cannot change it.
			OnBeforeDispatchConfirmSignal(requestStatusCode, confirmationVo);
			ConfirmSignal.Dispatch(confirmationVo, requestStatusCode);
		}

		protected virtual void OnBeforeDispatchConfirmSignal(CommandStatusEnum requestStatus, TConfirmVo confirmVo) { }

		protected sealed override void HandleValidationError()
		{
			// The status is left as ValidateAction set it. The other hooks instead replace it with
			// their return value.
			HandleValidationError(requestStatusCode, confirmationVo);
		}

		protected virtual void HandleValidationError(CommandStatusEnum requestStatus, TConfirmVo confirmVo) { }

		protected sealed override void HandleNothingToSendError()
		{
			// Each error hook returns the status to report, and the default for each is Failed.
			requestStatusCode = HandleNothingToSendError(confirmationVo);
		}

		protected virtual CommandStatusEnum HandleNothingToSendError(TConfirmVo confirmVo)
		{
			return CommandStatusEnum.Failed;
		}

		protected sealed override void HandleDisconnectedError()
		{
			requestStatusCode = HandleDisconnectedError(confirmationVo);
		}

		protected virtual CommandStatusEnum HandleDisconnectedError(TConfirmVo confirmVo)
		{
			return CommandStatusEnum.Failed;
		}

		protected sealed override void HandleTimeoutError()
		{
			requestStatusCode = HandleTimeoutError(confirmationVo);
		}

		protected virtual CommandStatusEnum HandleTimeoutError(TConfirmVo confirmVo)
		{
			return CommandStatusEnum.Failed;
		}

		protected sealed override void HandleInternalError()
		{
			requestStatusCode = HandleInternalError(confirmationVo);
		}

		protected virtual CommandStatusEnum HandleInternalError(TConfirmVo confirmVo)
		{
			return CommandStatusEnum.Failed;
		}

		protected sealed override void HandleUnknownError(ServerCommandStatus commandStatus)
		{
			requestStatusCode = HandleUnknownError(commandStatus, confirmationVo);
		}

		protected virtual CommandStatusEnum HandleUnknownError(ServerCommandStatus commandStatus, TConfirmVo confirmVo)
		{
			return CommandStatusEnum.Failed;
		}

		protected sealed override void HandleEmptyResponse()
		{
			requestStatusCode = HandleEmptyResponse(confirmationVo);
		}

		protected virtual CommandStatusEnum HandleEmptyResponse(TConfirmVo confirmVo)
		{
			return CommandStatusEnum.Failed;
		}

		protected sealed override void HandleResponseError(DataStatusCodeNetwork dataStatus)
		{
			// The server code is mapped before the hook runs. By default, every server code maps
			// to Failed.
			requestStatusCode = MapServerError(dataStatus.Value);
			HandleResponseError(dataStatus, confirmationVo);
		}

		protected virtual void HandleResponseError(DataStatusCodeNetwork dataStatus, TConfirmVo confirmVo) { }

		protected virtual CommandStatusEnum MapServerError(DataStatusCodeNetwork.DataStatusCodeType dataStatusCodeType )
		{
			return CommandStatusEnum.Failed;
		}
	}
}
