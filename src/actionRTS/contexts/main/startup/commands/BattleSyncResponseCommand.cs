/*
 * Handles each server answer to a PvE battle sync, working through BattleSyncModel.BattlesToSync
 * one battle at a time. On OK the answered battle is deleted locally and the head of the queue
 * dropped; on any other status every queued battle is deleted and the queue cleared. It then sends
 * the next queued battle or, once the queue is empty, unmaps itself from ExecutePveBattle and
 * dispatches LoadFirstSceneSignal.
 */
using com.elroria.actionRTS.contexts.main.startup.models;
using com.elroria.ggLog;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Data;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base.legacy;
using com.elroria.actionRTS.contexts.gameplay.controller.services;
using com.elroria.actionRTS.dao;
using com.elroria.actionRTS.contexts.main.signals;

namespace com.elroria.actionRTS.contexts.main.startup.commands
{
	public class BattleSyncResponseCommand : AServerAsyncActionCommand<ResponseExecutePveBattleNetwork>
	{
		#region Inject

		[Inject]
		public LoadFirstSceneSignal LoadFirstSceneSignal { get; set; }
		
		[Inject]
		public IServerSyncService ServerSyncService { get; set; }

		[Inject]
		public BattleSyncModel BattleSyncModel { get; set; }

		[Inject]
		public IBattleLogDAO BattleDAO { get; set; }

		#endregion

		public override void HandleResponse()
		{
			if (MessageObject.StatusCode.Value == DataStatusCodeNetwork.DataStatusCodeType.OK)
			{
				BattleDAO.RemoveBattle(MessageObject.ClientBattleId);

				if (BattleSyncModel.BattlesToSync.Count > 0)
				{
					// Drops index 0 because this command only ever sends the head of the queue.
					BattleSyncModel.BattlesToSync.RemoveAt(0);
				}
			}
			else
			{
				GGLog.LogWarning("[BattleSyncResponseCommand] Invalid Status Code: " + MessageObject.StatusCode.Value, LogMessageType.ServerSync);

				for (int i = 0; i < BattleSyncModel.BattlesToSync.Count; i++)
				{
					BattleDAO.RemoveBattle(BattleSyncModel.BattlesToSync[i].BattleId);
				}

				BattleSyncModel.BattlesToSync.Clear();
			}
			

			if (BattleSyncModel.BattlesToSync.Count > 0)
			{
				ServerSyncService.SyncBattle(BattleSyncModel.BattlesToSync[0]);
			}
			else
			{
				// battle unmap server command
				MainContext mainContext = (MainContext)MainContextEntryPoint.Instance.mainContext;
				mainContext.UnmapServerCommand<BattleSyncResponseCommand>(DataNetworkCommandNetwork.DataNetworkCommandType.ExecutePveBattle);

				LoadFirstSceneSignal.Dispatch();
			}
		}
	}
}
