/*
 * Handles a successful generic reward response by turning each network reward into a RewardVO and
 * routing the result by reward type. Six reward types map to threshold or rank handling, each with
 * a point event type id for the daily, weekly or alliance event; other types are ignored. Each
 * handler parses the message's JSON additional parameters and wraps the rewards as point event
 * rewards. It then stores them in the point event service and dispatches the received signal with
 * the same VO.
 */
using System;
using System.Collections.Generic;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Responses.Ingameevents;
using com.elroria.actionRTS.balancing.gen.enums;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Xml.Object;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using Newtonsoft.Json;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.genericrewardssystem.jsonobjects;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.ggLog;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;

namespace com.elroria.actionRTS.contexts.main.genericrewardssystem.controller.commands.network
{
	/// <summary>
	/// The signal and the two services are set through property injection before
	/// HandleSuccessfulResponse runs.
	/// </summary>
	public class GenericRewardResponseCommand : AsyncServerCommand<ResponseGenericRewardNetwork>
	{
		[Inject]
		public PointEventRewardsReceivedSignal PointEventRewardsReceivedSignal { get; set; }

		[Inject]
		public IPointEventService PointEventService { get; set; }

		[Inject]
		public IRewardService RewardService { get; set; }

		protected override void HandleSuccessfulResponse(ResponseGenericRewardNetwork message)
		{
         // Rewards are converted before the switch, so rewards of ignored types still go through
         // RewardService.CreateReward.
         List<RewardVO> rewardVos = GetRewardsFromNetworkMessage(message);

			switch (message.Type.Value)
			{
				case DataGenericRewardTypeNetwork.DataGenericRewardTypeType.DailyPointEventThresholdReward:
					// The ids 130000001, 130000002 and 130000003 are passed as the point event
					// type for the daily, weekly and alliance cases respectively.
					HandlePointEventThresholdRewards(rewardVos, message.AdditionalParameters, 130000001);
					break;
				case DataGenericRewardTypeNetwork.DataGenericRewardTypeType.DailyPointEventRankReward:
					HandlePointEventRankRewards(rewardVos, message.AdditionalParameters, 130000001);
					break;

				case DataGenericRewardTypeNetwork.DataGenericRewardTypeType.WeeklyPointEventThresholdReward:
					HandlePointEventThresholdRewards(rewardVos, message.AdditionalParameters, 130000002);
					break;
				case DataGenericRewardTypeNetwork.DataGenericRewardTypeType.WeeklyPointEventRankReward:
					HandlePointEventRankRewards(rewardVos, message.AdditionalParameters, 130000002);
					break;

				case DataGenericRewardTypeNetwork.DataGenericRewardTypeType.AlliancePointEventThresholdReward:
					HandlePointEventThresholdRewards(rewardVos, message.AdditionalParameters, 130000003);
					break;
				case DataGenericRewardTypeNetwork.DataGenericRewardTypeType.AlliancePointEventRankReward:
					HandlePointEventRankRewards(rewardVos, message.AdditionalParameters, 130000003);
					break;
			}
		}

		/// <summary>
		/// Keeps message order and creates each reward as RewardType.Default; an empty Rewards list
		/// gives an empty list.
		/// </summary>
		private List<RewardVO> GetRewardsFromNetworkMessage(ResponseGenericRewardNetwork message)
		{
			List<RewardVO> rewardVos = new List<RewardVO>();
			for (int i = 0; i < message.Rewards.Count; i++)
			{
				DataCfgRewardNetwork rewardObject = message.Rewards[i];

				RewardVO rewardVo = RewardService.CreateReward(rewardObject.XmlId, rewardObject.Amount, RewardType.Default);
				rewardVos.Add(rewardVo);
			}
			return rewardVos;
		}

		private void HandlePointEventThresholdRewards(List<RewardVO> rewardVos, string jsonInfo, int eventTypeId)
		{
			// AdditionalParameters must be JSON holding RequiredPoints, and every reward in the
			// message shares that one threshold.
			MightPointThresholdRewardsInfo rewardsInfo = JsonConvert.DeserializeObject<MightPointThresholdRewardsInfo>(jsonInfo);
			List<PointEventRewardVO> rewards = CreatePointEventThresholdRewards(rewardVos, rewardsInfo);

			ReceivedPointEventRewardsVO receivedRewards = new ReceivedPointEventRewardsVO()
			{
				RelatedMightPointValue = rewardsInfo.RequiredPoints,
				Rewards = rewards,
				RelatedPointEventTypeId = eventTypeId,
				IsRankReward  = false
			};

			// The VO is stored before the signal fires, so listeners that read the service already
			// find this entry.
			PointEventService.AddReceivedPointEventRewards(receivedRewards);
			PointEventRewardsReceivedSignal.Dispatch(receivedRewards);
		}

		/// <summary>
		/// Every reward gets the same RequiredPoints, and an empty reward list gives an empty
		/// result.
		/// </summary>
		private List<PointEventRewardVO> CreatePointEventThresholdRewards(List<RewardVO> rewards,
			MightPointThresholdRewardsInfo rewardsInfo)
		{
			List<PointEventRewardVO> pointEventRewards = new List<PointEventRewardVO>();
			for (int i = 0; i < rewards.Count; i++)
			{
				RewardVO reward = rewards[i];

				PointEventRewardVO pointEventReward = new PointEventRewardVO
				{
					RequiredPoints = rewardsInfo.RequiredPoints,
					Reward = reward
				};

				pointEventRewards.Add(pointEventReward);
			}
			return pointEventRewards;
		}

		private void HandlePointEventRankRewards(List<RewardVO> rewardVos, string jsonInfo, int eventTypeId)
		{
			// Here the JSON carries EarnedPoints and a RequiredRanks list, which is paired with
			// the rewards by index.
			MightPointRankRewardsInfo rewardsInfo = JsonConvert.DeserializeObject<MightPointRankRewardsInfo>(jsonInfo);
			List<PointEventRewardVO> rewards = CreatePointEventRankRewards(rewardVos, rewardsInfo);

			ReceivedPointEventRewardsVO receivedRewards = new ReceivedPointEventRewardsVO()
			{
				RelatedMightPointValue = rewardsInfo.EarnedPoints,
				Rewards = rewards,
				RelatedPointEventTypeId = eventTypeId,
				IsRankReward = true
			};

			PointEventService.AddReceivedPointEventRewards(receivedRewards);
			PointEventRewardsReceivedSignal.Dispatch(receivedRewards);
		}

		private List<PointEventRewardVO> CreatePointEventRankRewards(List<RewardVO> rewards,
			MightPointRankRewardsInfo rewardsInfo)
		{
			List<PointEventRewardVO> pointEventRewards = new List<PointEventRewardVO>();
			// On a count mismatch it logs a network error and returns an empty list, and the
			// caller still stores and dispatches a VO with no rewards.
			if (rewards.Count != rewardsInfo.RequiredRanks.Count)
			{
				GGLog.LogError("Amount of rewards and ranks must be equal!", LogMessageType.Network);
				return pointEventRewards;
			}

			for (int i = 0; i < rewards.Count; i++)
			{
				RewardVO reward = rewards[i];
				int rank = rewardsInfo.RequiredRanks[i];

				PointEventRewardVO pointEventReward = new PointEventRewardVO
				{
					RequiredRank = rank,
					Reward = reward
				};

				pointEventRewards.Add(pointEventReward);
			}
			// Sorts by RequiredRank in descending order, so ranks 1, 3, 2 become 3, 2, 1.
			pointEventRewards.Sort((reward1, reward2) => reward2.RequiredRank.CompareTo(reward1.RequiredRank));
			return pointEventRewards;
		}
	}
}
