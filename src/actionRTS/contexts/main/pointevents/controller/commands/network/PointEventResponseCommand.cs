/*
 * Handles a point-event start message from the server. It builds a PointEventModel with its
 * combined threshold and rank rewards and a locally converted finish time, and resolves the
 * objective for the active condition. It then stores the model in the service and announces it
 * through PointEventAddedSignal.
 */
using System.Collections.Generic;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using static Gen.Com.Elroria.Rts.Commands.Data.DataNetworkCommandNetwork;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents.Pointevent;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.pointevents.models.impl;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.ggLog;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.contexts.main.services;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.commands.network
{
	/// <summary>
	/// ServerCommand that gets invoked when the server sends out a ResponsePointEventStartNetwork.
	/// </summary>
	public class PointEventResponseCommand : AsyncServerCommand<ResponsePointEventStartNetwork>
	{
		[Inject]
		public PointEventAddedSignal PointEventAddedSignal { get; set; }

		[Inject]
		public IPointEventService PointEventService { get; set; }

		[Inject]
		public IRewardService RewardService { get; set; }

		[Inject]
		public IServerTimeService ServerTimeService { get; set; }


		protected override void HandleSuccessfulResponse(ResponsePointEventStartNetwork message)
		{
			PointEventModel pointEventModel = CreatePointEventModel(message);
			// TimeRegistered records Time.realtimeSinceStartup at the moment the message is
			// handled.
			pointEventModel.TimeRegistered = Time.realtimeSinceStartup;

			PointEventObjective objective = PointEventService.CreateObjective(message.ActiveConditionId);
			// For type id 130000001 an objective is required. Without one, an error is logged and
			// the event is dropped: nothing is stored and nothing is dispatched.
			if (pointEventModel.TypeId == 130000001 && objective == null)
			{
				GGLog.LogError("Received daily point event with unknown condition: " + message.ActiveConditionId, LogMessageType.GameLogic);
				return;
			}

			// The shared objective is replaced only when one was found, so a previous objective
			// stays when this condition id yields none.
			if (objective != null)
			{
				PointEventService.Objective = objective;
			}

			// The event is added before the signal is dispatched, so listeners can already find it
			// through the service.
			PointEventService.AddPointEvent(pointEventModel);
			PointEventAddedSignal.Dispatch(pointEventModel);
		}


		private PointEventModel CreatePointEventModel(ResponsePointEventStartNetwork message)
		{
			List<PointEventRewardVO> list = CreateRewards(message);

			PointEventModel pointEventModel = new PointEventModel()
			{
				TypeId = message.EventTypeId,
				Id = message.EventId,
				FinishTime = ServerTimeService.ConvertToLocalTime(message.EventEndTimestamp),
				Rewards = list,
				PlayerBracketId = message.LeagueId,
				PlayerPoints = message.CurrentPoints
			};

			return pointEventModel;
		}


		private List<PointEventRewardVO> CreateRewards(ResponsePointEventStartNetwork message)
		{
			List<PointEventRewardVO> list = new List<PointEventRewardVO>();

			// Threshold rewards are added first and rank rewards after them, into one list. Later
			// code tells them apart only by RequiredPoints and RequiredRank.
			for (int i = 0; i < message.ThresholdRewards.Count; i++)
			{
				DataPointEventThresholdRewardNetwork dataPointEventThresholdRewardNetwork = message.ThresholdRewards[i];

				PointEventRewardVO pointEventRewardVO = new PointEventRewardVO
				{
					Reward = RewardService.CreateReward(dataPointEventThresholdRewardNetwork.XmlId, dataPointEventThresholdRewardNetwork.Amount, RewardType.Default),
					RequiredPoints = dataPointEventThresholdRewardNetwork.RequiredPoints
				};

				list.Add(pointEventRewardVO);
			}

			for (int j = 0; j < message.RankRewards.Count; j++)
			{
				DataPointEventRankRewardNetwork dataPointEventRankRewardNetwork = message.RankRewards[j];

				// Only RequiredRank is set here, and RequiredPoints stays at its default. That is
				// what lets OpenPointEventDialogCommand sort these into its rank list.
				PointEventRewardVO rankRewardVO = new PointEventRewardVO
				{
					Reward = RewardService.CreateReward(dataPointEventRankRewardNetwork.XmlId, dataPointEventRankRewardNetwork.Amount, RewardType.Default),
					RequiredRank = dataPointEventRankRewardNetwork.RequiredRank
				};

				list.Add(rankRewardVO);
			}

			return list;
		}
	}
}
