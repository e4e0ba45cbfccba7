/*
 * Sends a cheat request for one game entity to the server and reports the outcome. The injected
 * ServerCheatVO supplies both the target entity token and up to five text parameters.
 * HandleResponse turns the reply into a final ServerCommandStatus. Only a fully successful reply
 * runs the VO's callback and the resources-changed signal. The confirm signal is dispatched with
 * the final status on every path.
 */
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using com.elroria.actionRTS.contexts.main.controller.signals.server;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.signals.vos;
using com.elroria.actionRTS.contexts.main.view.signals;
using com.elroria.ggLog;
using com.elroria.network.enums;
using Gen.Com.Elroria.Rts.Entities;
using System.Collections.Generic;
using strange.extensions.injector.api;

namespace com.elroria.actionRTS.contexts.main.controller.commands.network
{
	public class SendServerCheatCommand : SyncServerCommand<RequestCheatNetwork, ResponseCheatNetwork>
	{
		[Inject]
		public IGameEntityService GameEntityService
		{
			get;
			set;
		}

		[Inject]
		public ServerCheatVO CheatConfig
		{
			get;
			set;
		}

		[Inject]
		public SendServerCheatConfirmSignal SendServerCheatConfirmSignal
		{
			get;
			set;
		}

		[Inject]
		public ResourcesChangedProxySignal ResourcesChangedProxySignal
		{
			get;
			set;
		}

		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.Cheat;
		}

		/// <summary>
		/// Always reports the action as valid, so this command itself never blocks the request on
		/// local state.
		/// </summary>
		protected override bool ValidateAction()
		{
			return true;
		}

		/// <summary>
		/// Builds the parameter list as an ordered chain in which each value is added only if every
		/// earlier one was non-null, and the chain stops at the first null. For example, with
		/// CheatName and CheatType set but CheatProperty null, the list is [name, type], and
		/// CheatValue and CheatParam are dropped even if they are set.
		/// </summary>
		protected override RequestCheatNetwork ServerRequestParams()
		{
			List<string> list = new List<string>();
			if (this.CheatConfig.CheatName != null)
			{
				list.Add(this.CheatConfig.CheatName);
				if (this.CheatConfig.CheatType != null)
				{
					list.Add(this.CheatConfig.CheatType);
					if (this.CheatConfig.CheatProperty != null)
					{
						list.Add(this.CheatConfig.CheatProperty);
						if (this.CheatConfig.CheatValue != null)
						{
							list.Add(this.CheatConfig.CheatValue);
							if (this.CheatConfig.CheatParam != null)
							{
								list.Add(this.CheatConfig.CheatParam);
							}
						}
					}
				}
			}
			// The entity type is carried over by casting the token's Type straight to the network
			// enum, so both enums must share the same underlying values.
			return new RequestCheatNetwork
			{
				EntityToken = new DataBuffEntityTokenNetwork
				{
					Type = new DataEntityTypeNetwork
					{
						Value = (DataEntityTypeNetwork.DataEntityTypeType)this.CheatConfig.GameEntityToken.Type
					},
					ElementId = this.CheatConfig.GameEntityToken.ElementId,
					EntityId = this.CheatConfig.GameEntityToken.EntityId
				},
				Params = list
			};
		}

		/// <summary>
		/// A transport-level OK is downgraded to ValidationError when the message is null or its
		/// status code is not OK, and each failure path logs an error. The callback receives the
		/// server's status code and the full message before the resources-changed signal is
		/// dispatched.
		/// </summary>
		protected override void HandleResponse(ServerCommandStatus status, ResponseCheatNetwork message)
		{
			if (status == ServerCommandStatus.OK)
			{
				if (message != null)
				{
					if (message.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.OK)
					{
						if (this.CheatConfig.Callback != null)
						{
							this.CheatConfig.Callback(message.StatusCode.Value, message);
						}
						this.ResourcesChangedProxySignal.Dispatch();
					}
					else
					{
						status = ServerCommandStatus.ValidationError;
						GGLog.LogError("Cheat Error: " + message.StatusCode.Value, LogMessageType.ServerSync);
					}
				}
				else
				{
					status = ServerCommandStatus.ValidationError;
					GGLog.LogError("Cheat Error: Message returned by server is NULL", LogMessageType.ServerSync);
				}
			}
			else
			{
				GGLog.LogError("Cheat Error: " + status, LogMessageType.ServerSync);
			}
			// The signal is dispatched on every path, so listeners always receive one confirmation
			// carrying the possibly downgraded status.
			this.SendServerCheatConfirmSignal.Dispatch(status);
		}
	}
}
