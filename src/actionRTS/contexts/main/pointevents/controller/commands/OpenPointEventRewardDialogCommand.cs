/*
 * Turns one ReceivedPointEventRewardsVO into reward-dialog properties. It then queues a
 * PointEventRewardDialog under a screen id built from the points, the event type id and a random
 * number.
 */
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using com.elroria.actionRTS.ui.signals;
using com.elroria.actionRTS.ui.vos;
using strange.extensions.command.impl;
using System.Text;
using UnityEngine;
using com.elroria.actionRTS.ui;
using com.elroria.actionRTS.ui.enums;

namespace com.elroria.actionRTS.contexts.main.pointevents.controller.commands
{
	/// <summary>
	/// Opens the PointEventRewardDialog
	/// </summary>
	/// <seealso cref="com.elroria.actionRTS.contexts.main.pointevents.view.views.PointEventRewardDialogView"/>
	public class OpenPointEventRewardDialogCommand : Command
	{
		[Inject]
		public OpenDialogSignal OpenDialogSignal { get; set; }

		[Inject]
		public ReceivedPointEventRewardsVO ReceivedRewardVO { get; set; }

		[Inject]
		public IPointEventService PointEventService { get; set; }


		public override void Execute()
		{
			PointEventRewardDialogPropertiesVO dialogProperties = new PointEventRewardDialogPropertiesVO
			{
				EarnedMightPoints = ReceivedRewardVO.RelatedMightPointValue,
				EventTypeId = ReceivedRewardVO.RelatedPointEventTypeId,
				Rewards = ReceivedRewardVO.Rewards,
				IsRankReward = ReceivedRewardVO.IsRankReward
			};

			// With 1500 points, type id 42 and random value 731, the id becomes "1500_42_731".
			// Random.Range with ints excludes the upper bound, so the suffix falls in 1 to 99999.
			// The suffix gives dialogs with the same points and type different identifiers.
			StringBuilder sb = new StringBuilder();
			sb.Append(ReceivedRewardVO.RelatedMightPointValue);
			sb.Append("_");
			sb.Append(ReceivedRewardVO.RelatedPointEventTypeId);
			sb.Append("_");
			sb.Append(Random.Range(1, 100000));

			OpenDialogSignal.Dispatch(new OpenDialogVO(new ScreenIdentifier("PointEventRewardDialog", sb.ToString()), dialogProperties), DialogPriority.Enqueue);
		}
	}
}
