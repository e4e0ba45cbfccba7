/*
 * Drains the reward VOs stored by the point-event service. It dispatches each one through
 * PointEventRewardsReceivedSignal, which opens a reward dialog per entry, and then tells the
 * service to remove them.
 */
using System.Collections.Generic;
using com.elroria.actionRTS.contexts.main.pointevents.controller.services.api;
using com.elroria.actionRTS.contexts.main.pointevents.controller.signals;
using com.elroria.actionRTS.contexts.main.pointevents.view.mediators.vos;
using strange.extensions.command.impl;


namespace com.elroria.actionRTS.contexts.main.pointevents.controller.commands
{
	/// <summary>
	/// Checks if the player has received point event rewards in the form of saved Viewobjects for rewarddialogs.
	/// </summary>
	public class CheckReceivedPointEventRewardsCommand : Command
	{
		[Inject]
		public IPointEventService PointEventService { get; set; }

		[Inject]
		public PointEventRewardsReceivedSignal PointEventRewardsReceivedSignal { get; set; }


		public override void Execute()
		{
			List<ReceivedPointEventRewardsVO> unseenRewards = PointEventService.GetReceivedPointEventRewards();
			if (unseenRewards != null)
			{
				// With two stored entries, two separate dispatches follow, one dialog request for
				// each.
				for (int i = 0; i < unseenRewards.Count; i++)
				{
					PointEventRewardsReceivedSignal.Dispatch(unseenRewards[i]);
				}
			}
			// The removal runs even when the list was null, and only after every entry has been
			// dispatched.
			PointEventService.RemoveReceivedPointEventRewards();
		}
	}
}
