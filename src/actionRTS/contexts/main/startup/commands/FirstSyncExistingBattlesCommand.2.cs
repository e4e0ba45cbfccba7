/*
 * Sends every locally stored unsynced PvE battle to the server as one batch of ExecutePveBattle
 * requests flagged as offline battles. ValidateAction loads the unsynced battles into the battles
 * field and passes only if there is at least one; ServerRequestParams builds one request per
 * battle from that field, which stays null, giving an empty list, until ValidateAction fills it.
 * HandleResponse deletes each answered battle from local storage whatever its status code and
 * returns true only for an OK answer.
 */
using com.elroria.actionRTS.contexts.main.model.localData;
using com.elroria.actionRTS.dao;
using com.elroria.ggLog;
using com.elroria.network.messageHandling.controller.commands;
using com.elroria.network.enums;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.controller.services;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class FirstSyncExistingBattlesCommand : AMultipleServerActionsCommand<RequestExecutePveBattleNetwork, ResponseExecutePveBattleNetwork>
	{
		#region Inject

		[Inject]
		public IServerSyncService ServerSyncService { get; set; }

		[Inject]
		public IBattleLogService BattleLogService { get; set; }

		[Inject]
		public IBattleLogDAO BattleDAO { get; set; }

		#endregion

		#region Members

		/// <summary>
		/// Filled by ValidateAction and read by ServerRequestParams and HandleResponse.
		/// </summary>
		private List<BattleLogLocalData> battles;

		#endregion

		public override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.ExecutePveBattle;
		}

		public override List<RequestExecutePveBattleNetwork> ServerRequestParams()
		{
			List<RequestExecutePveBattleNetwork> serverRequestParams = new List<RequestExecutePveBattleNetwork>();

			if (battles != null && battles.Count > 0)
			{
				for (int i = 0; i < battles.Count; i++)
				{
					BattleLogLocalData battleLogLocalData = battles[i];

					RequestExecutePveBattleNetwork requestExecutePveBattleNetwork = ServerSyncService.CreateRequestPveBattle(battleLogLocalData);
					requestExecutePveBattleNetwork.OfflineBattle = true;
					serverRequestParams.Add(requestExecutePveBattleNetwork);
				}
			}

			return serverRequestParams;
		}

		public override bool ValidateAction()
		{
			battles = BattleLogService.GetUnsyncedBattles();

			return battles != null && battles.Count > 0 ? true : false;
		}

		public override bool HandleResponse(ServerActionCommandStatus status, ResponseExecutePveBattleNetwork message)
		{
			if (status == ServerActionCommandStatus.OK)
			{
				if (message != null)
				{
					if (message.StatusCode.Value != DataStatusCodeNetwork.DataStatusCodeType.OK)
					{
						GGLog.LogWarning("Sync Battles Info Error: " + message.StatusCode.Value, LogMessageType.ServerSync);
						// A bad status removes only this battle; the other stored battles stay.
						BattleDAO.RemoveBattle(message.ClientBattleId);
						return false;
					}
					else
					{
						BattleDAO.RemoveBattle(message.ClientBattleId);
					}

					return true;
				}
				else
				{
					// A null message with an OK status returns false and removes nothing.
					return false;
				}
			}
			else
			{
				// A failed transport status removes no battle, so all stay stored; the warning is
				// logged only when there were battles to send.
				if (battles != null && battles.Count > 0)
				{
					GGLog.LogWarning("Sync Battles Info Error: " + status, LogMessageType.ServerSync);
					return false;
				}
			}

			return false;
		}		
	}
}
