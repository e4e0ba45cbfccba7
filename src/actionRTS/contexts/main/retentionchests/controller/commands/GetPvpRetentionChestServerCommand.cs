/*
 * Requests the PvP retention chest state from the server and turns the reply into the confirm VO,
 * which carries the timer, progress and rewards for the PvP chest view. The server reply supplies
 * the finish timestamp, whether the chest was received and the star counter. The rewards and
 * required star amount come from local balancing data through RetentionChestService. The converted
 * finish time is also stored on that service as RestartTimePvp, so any reader of the service sees
 * the value from the last reply.
 */
using System.Linq;
using com.elroria.actionRTS.balancing.gen.enums;
using com.elroria.actionRTS.balancing.gen.vos;
using com.elroria.actionRTS.contexts.gameplay.view.signals.vo;
using com.elroria.actionRTS.contexts.main.controller.services;
using com.elroria.actionRTS.contexts.main.controller.utils;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.services;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals;
using com.elroria.actionRTS.contexts.main.retentionchests.controller.signals.vos;
using com.elroria.actionRTS.contexts.main.services;
using com.elroria.ggLog;
using Extensions.External.DallaBex.messageHandling.controller.commands.@base;
using Gen.Com.Elroria.Rts.Commands.Data;
using Gen.Com.Elroria.Rts.Commands.Messages.Responses;
using Gen.Com.Elroria.Rts.Commands.Requests;
using Gen.Com.Elroria.Rts.Entities.Player;
using UnityEngine;

namespace com.elroria.actionRTS.contexts.main.retentionchests.controller.commands
{
	public class GetPvpRetentionChestServerCommand : ConfirmActionSyncServerCommand<RequestPvpRetentionChestInfoNetwork, ResponsePvpRetentionChestInfoNetwork, GetPvpRetentionChestConfirmSignal, GetPvpRetentionChestConfirmVO>
	{
		[Inject]
		public IRetentionChestService RetentionChestService { get; set; }

		[Inject]
		public IRewardService RewardService { get; set; }

		[Inject]
		public IStaticDataService StaticDataService { get; set; }

		[Inject]
		public IServerTimeService ServerTimeService { get; set; }

		/// <summary>
		/// Names the network command type that this request is sent as; the request body built
		/// below sets no fields.
		/// </summary>
		protected override DataNetworkCommandNetwork.DataNetworkCommandType ServerCommand()
		{
			return DataNetworkCommandNetwork.DataNetworkCommandType.PvpRetentionChestInfo;
		}

		protected override RequestPvpRetentionChestInfoNetwork ServerRequestParams()
		{
			return new RequestPvpRetentionChestInfoNetwork();
		}

		protected override void OnSuccessfulResponse(ResponsePvpRetentionChestInfoNetwork message, GetPvpRetentionChestConfirmVO confirmVo)
		{
			DataIPvpRetentionChestViewNetwork pvpRetentionChest = message.PvpRetentionChest;
			// The converted finish time is written to the shared service first, and both branches
			// below read it back from there, so they use the same value.
			RetentionChestService.RestartTimePvp = ServerTimeService.ConvertToLocalTime(pvpRetentionChest.FinishTimestamp);

			// For a received chest, start and finish are both the restart time, so the span
			// between them is zero. Otherwise the span runs from the current realtimeSinceStartup
			// to that restart time.
			if (pvpRetentionChest.WasReceived)
			{
				confirmVo.StartTime = RetentionChestService.RestartTimePvp;
				confirmVo.FinishTime = RetentionChestService.RestartTimePvp;
			}
			else
			{
				confirmVo.StartTime = Time.realtimeSinceStartup;
				confirmVo.FinishTime = RetentionChestService.RestartTimePvp;
			}
			
			confirmVo.CurrentValue = pvpRetentionChest.Counter;

			IPvpretentionchestItemNodeVO retentionChestBalancing = RetentionChestService.GetPvpRetentionChestBalancing();

			// Without balancing data, Rewards and RequiredValue are not set here and an error is
			// logged, but the counter and times above are still filled.
			if (retentionChestBalancing != null)
			{
				// Each balancing reward becomes a reward VO built from its XmlId and Value, always
				// with the Default reward type.
				confirmVo.Rewards = retentionChestBalancing.Rewards.Select(reward => RewardService.CreateReward(reward.XmlId, reward.Value, RewardType.Default)).ToList();
				confirmVo.RequiredValue = retentionChestBalancing.AmountPvpStars;
			}
			else
			{
				GGLog.LogError("No pvp retention chest found in balancing file.", LogMessageType.GameLogic);
			}
		}
	}
}
