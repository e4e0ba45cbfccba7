/*
 * Serves read access to one recorded battle: Init stores the ReplayData in a private ReplayModel,
 * and the other members read from it. Until Init has supplied data, BattleResult answers INVALID
 * and GetAction answers null. NextActionIndex is a cursor kept by the caller; GetAction never
 * reads it.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.gameplay.model;
using com.elroria.actionRTS.contexts.main.model;
using com.elroria.actionRTS.contexts.main.model.network;

namespace com.elroria.actionRTS.contexts.gameplay.controller.services.impl
{
	public class ReplayService : IReplayService
	{
		private readonly ReplayModel replayModel = new ReplayModel();

		public ReplayService()
		{}

		public bool ReplayStarted
		{
			get
			{
				return false;
			}
		}

		public ReplayBattleStatus BattleResult
		{
			get
			{
				if (replayModel.ReplayData == null)
				{
					return ReplayBattleStatus.INVALID;
				}

				return replayModel.ReplayData.BattleResultsData.BattleStatus;
			}
		}

		public ReplayBattleActionData GetAction(int index)
		{
			if (replayModel.ReplayData == null)
			{
				return null;
			}

			List<ReplayBattleActionData> tmpList = replayModel.ReplayData.Actions;
			// With 3 actions, indexes 0 to 2 pass, while 3 or -1 return null instead of throwing.
			if (index > tmpList.Count - 1 || index < 0)
			{
				return null;
			}

			ReplayBattleActionData tmpData = replayModel.ReplayData.Actions[index];
			return tmpData;
		}

		public ServerEntityKey GetEntityById(int uniqueId)
		{
			List<com.elroria.actionRTS.contexts.gameplay.model.map.commons.BattleObjectModelBase> tmplist = replayModel.ReplayData.BattleInitData.UnitEntities;
			// This is a linear scan in list order. The first entity whose ElementId matches wins,
			// and no match yields the default ServerEntityKey.
			for (int i = 0; i < tmplist.Count; i++)
			{
				if (tmplist[i].ModelUniqueId.ElementId == uniqueId)
				{
					return tmplist[i].ModelUniqueId;
				}
			}

			return default(ServerEntityKey);
		}

		public int NextActionIndex
		{
			get;
			set;
		}

		public void Init(ReplayData replayData)
		{
			replayModel.ReplayData = replayData;
		}
	}
}
